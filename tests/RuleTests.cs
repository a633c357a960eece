/*
 * Checks stat, save and item rules by calling the classes directly, mostly without the game's
 * input. NewStats builds a bare GameObject with an Animator and PlayerStats and fills health and
 * mana to their maximums itself. The save test writes foreign data under save file names to see
 * that both loaders reject it.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on, called directly on the project's classes.</summary>
public class RuleTests : GameTest
{
    static PlayerStats NewStats()
    {
        var go = new GameObject("Player");
        go.AddComponent<Animator>();
        var stats = go.AddComponent<PlayerStats>();
        // The animator is assigned by hand because the tests read its death flag.
        stats.animator = go.GetComponent<Animator>();
        stats.currentHealth = stats.maxHealth;
        stats.currentMana = stats.maxMana;
        return stats;
    }

    [Fact]
    public void ArmorAbsorbsDamageOverHundredLessArmor()
    {
        PlayerStats stats = NewStats();
        // Without armor, 10 damage costs 10 health; with armor 95 the same hit costs 8, from 90 to
        // 82.
        stats.ReceiveDamage(10);
        Assert.Equal(90, stats.currentHealth);
        stats.armor = 95;
        stats.ReceiveDamage(10);
        Assert.Equal(82, stats.currentHealth);
    }

    [Fact]
    public void HealthAndManaClampAndDeathComesOnce()
    {
        PlayerStats stats = NewStats();
        // Healing at full health and losing more mana than is left both clamp, to 100 and 0.
        stats.ChangeHealth(50);
        stats.ChangeMana(-150);
        Assert.Equal((100, 0), (stats.currentHealth, stats.currentMana));
        stats.maxHealth = 155;
        // Restore(50) sets health to half of the new maximum 155, rounded down to 77, even though
        // health was 100.
        stats.Restore(50);
        Assert.Equal(77, stats.currentHealth);
        stats.ChangeHealth(-77);
        Assert.True(stats.IsDead);
        Assert.True(stats.animator.GetBool("death"));
        // The death flag is cleared by hand. A further hit must not set it again, and health stays
        // at 0.
        stats.animator.SetBool("death", false);
        stats.ChangeHealth(-5);
        Assert.False(stats.animator.GetBool("death"));
        Assert.Equal(0, stats.currentHealth);
    }

    [Fact]
    public void EnemyLevelsAddAndFatalHitsGoBelowZero()
    {
        var go = new GameObject("Enemy");
        go.AddComponent<Photon.Pun.PhotonView>();
        var enemy = go.AddComponent<EnemyStats>();
        // The private dropItem field gets an empty array through World.Set, so death has nothing
        // to drop.
        World.Set(enemy, "dropItem", new GameObject[0]);
        // ChangeLevel adds 3 to the starting level 1. Level 4 gives 160 health and mana and 25
        // experience.
        enemy.ChangeLevel(3);
        Assert.Equal((4, 160, 160, 25), (enemy.level, enemy.maxHealth, enemy.currentMana, enemy.givenExperience));
        enemy.ChangeHealth(50);
        Assert.Equal(160, enemy.currentHealth);
        // Enemy health is capped at the maximum but, unlike the player's, not at zero: 160 - 170 =
        // -10.
        enemy.ChangeHealth(-170);
        Assert.Equal(-10, enemy.currentHealth);
        Assert.True(enemy.IsDead);
    }

    [Fact]
    public void SaveFilesAcceptOnlyTheirOwnTypes()
    {
        // Each file holds a serialized string list instead of the expected save type.
        foreach (string name in new[] { "Player.character9", "Player.Other.dat" })
            using (var stream = File.Create(Path.Combine(Saves, name)))
                new BinaryFormatter().Serialize(stream, new List<string> { "not a save" });
        // Loading that data throws SerializationException, while a missing file gives null.
        Assert.Throws<SerializationException>(() => SaveSystem.LoadPlayer("9"));
        Assert.Throws<SerializationException>(() => ItemSaveIO.LoadItems("Player.Other"));
        Assert.Null(SaveSystem.LoadPlayer("8"));
        Assert.Null(ItemSaveIO.LoadItems("Player.Nothing"));

        // A round trip keeps empty slot 0 as null and keeps slot 1's item id.
        var items = new ItemContainerSaveData(3);
        items.SavedSlots[1] = new ItemSlotSaveData("7");
        ItemSaveIO.SaveItems(items, "Player.Rule");
        ItemContainerSaveData loaded = ItemSaveIO.LoadItems("Player.Rule");
        Assert.Null(loaded.SavedSlots[0]);
        Assert.Equal("7", loaded.SavedSlots[1].ItemID);
    }

    [Fact]
    public void PotionDescriptionsNameOnlyWhatTheyRestore()
    {
        var potion = ScriptableObject.CreateInstance<UsableItem>();
        potion.costs = 5;
        // With no restore amounts the description is empty, even with a price set. Each nonzero
        // amount adds a percentage line above the price.
        Assert.Equal("", potion.GetDescription());
        potion.HealthAmount = 0.5f;
        Assert.Equal("Regenerates 50% health.\nCosts 5", potion.GetDescription());
        potion.ManaAmount = 0.25f;
        Assert.Equal("Regenerates 50% health.\nRegenerates 25% mana.\nCosts 5", potion.GetDescription());
        // Setting isConsumable switches the type text to Consumable.
        potion.isConsumable = true;
        Assert.Equal("Consumable", potion.GetItemType());
    }

    [Fact]
    public void EquipmentSlotsTakeOnlyTheirTypeWithinRequirements()
    {
        NewCharacter(0);
        Play("press B");
        // The bag is opened first so that Find can reach the active slot object.
        var slot = Get<EquipementSlot>("Helmet Slot");
        var helmet = ScriptableObject.CreateInstance<EquipableItem>();
        helmet.EquipementType = EquipementType.Helmet;
        helmet.itemClass = 3;
        // For this level 1 knight, null and a helmet of item class 3 are accepted. A usable item,
        // item class 2, required level 2 and the boots type are each refused.
        Assert.True(slot.CanReceiveItem(null));
        Assert.True(slot.CanReceiveItem(helmet));
        Assert.False(slot.CanReceiveItem(ScriptableObject.CreateInstance<UsableItem>()));
        helmet.itemClass = 2;
        Assert.False(slot.CanReceiveItem(helmet));
        helmet.itemClass = 0;
        helmet.Requiredlevel = 2;
        Assert.False(slot.CanReceiveItem(helmet));
        helmet.Requiredlevel = 1;
        helmet.EquipementType = EquipementType.Boots;
        Assert.False(slot.CanReceiveItem(helmet));
    }
}
