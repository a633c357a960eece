/*
 * Works the bag and equipment UI through keys, clicks, right clicks and drags. It covers opening
 * the bag, picking up items in range, equipping within class and level rules, potions, the quick
 * bar, dropping to the ground, tooltips and the shop. It also covers per-slot item saves and
 * equipment stat bonuses. ItemIn reads the item held by a named ItemSlot. PickUp moves the avatar
 * onto each pickup and presses E, so picked items fill bag slots in order from BagSlot1.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InventoryTests : GameTest
{
    /// <summary>
    /// Throws if the slot object is inactive, as it is while the bag is closed.
    /// </summary>
    static Item ItemIn(string slot) => Get<ItemSlot>(slot).Item;

    [Fact]
    public void BOpensAndClosesTheBag()
    {
        NewCharacter(0);
        Assert.Null(Find("InventoryPanel"));
        Play("press B");
        Assert.NotNull(Find("InventoryPanel"));
        // The drop area opens together with the bag.
        Assert.NotNull(Find("DropItemArea"));
        Play("press B");
        Assert.Null(Find("InventoryPanel"));
    }

    [Fact]
    public void EPicksUpAnItemInRange()
    {
        NewCharacter(0, start: "StartOnline");
        Play("press B\njoin Bob -2 0\npress E\nwait 0.1"); // a teammate on it is not this player in range
        Assert.Null(ItemIn("BagSlot1"));
        // Walking left for 0.4 s brings the avatar onto the potion. Picking it up fills BagSlot1
        // with its sprite and removes the world object.
        Play("hold A 0.4\npress E\nwait 0.1");
        Assert.Equal("Health Potion", ItemIn("BagSlot1").ItemName);
        Assert.Equal("HealthPotion", Get<Image>("BagSlot1").sprite.name);
        Assert.Null(Find("HealthPotion"));
    }

    [Fact]
    public void RightClickEquipsWhenLevelAndClassAllowAndUnequips()
    {
        NewCharacter(1);
        // An archer picks up a helmet, a knight sword and a ring; the helmet equips and adds 5
        // armor.
        PickUp("IronHelmet", "KnightSword", "OldRing");
        Play("rclick BagSlot1");
        Assert.Equal("Iron Helmet", ItemIn("Helmet Slot").ItemName);
        Assert.Equal(5, Stats.armor);
        // Right-clicking the sword and the ring leaves the weapon and trinket slots empty and
        // strength at 1 for this archer.
        Play("rclick BagSlot2\nrclick BagSlot3");
        Assert.Null(ItemIn("Weapon Slot"));
        Assert.Null(ItemIn("Trinket Slot"));
        Assert.Equal(1, Stats.strength);
        // Right-clicking an equipped item returns it to the first free bag slot and takes its
        // armor away.
        Play("rclick \"Helmet Slot\"");
        Assert.Null(ItemIn("Helmet Slot"));
        Assert.Equal(0, Stats.armor);
        Assert.Equal("Iron Helmet", ItemIn("BagSlot1").ItemName);
    }

    [Fact]
    public void RightClickUsesAPotionAndRemovesIt()
    {
        NewCharacter(0);
        PickUp("HealthPotion");
        Stats.ChangeHealth(-70);
        // 30 health plus the potion's 50 gives 80; the used potion leaves its slot empty with the
        // icon hidden.
        Play("rclick BagSlot1");
        Assert.Equal(80, Stats.currentHealth);
        Assert.Null(ItemIn("BagSlot1"));
        Assert.False(Get<Image>("BagSlot1").enabled);
    }

    [Fact]
    public void DraggingSwapsEquipsAndFillsTheQuickBar()
    {
        NewCharacter(0);
        PickUp("IronHelmet", "HealthPotion");
        // Dragging to an empty bag slot moves the item rather than copying it.
        Play("drag BagSlot1 BagSlot5");
        Assert.Null(ItemIn("BagSlot1"));
        Assert.Equal("Iron Helmet", ItemIn("BagSlot5").ItemName);
        Play("drag BagSlot5 \"Helmet Slot\"");
        Assert.Equal(5, Stats.armor);
        // The potion is refused by the chest slot and accepted by the quick bar.
        Play("drag BagSlot2 \"Chest Slot\"\ndrag BagSlot2 QuickSlot1");
        Assert.Equal("Health Potion", ItemIn("QuickSlot1").ItemName);
        // The quick bar refuses the helmet, which stays equipped.
        Play("drag \"Helmet Slot\" QuickSlot1");
        Assert.Equal("Iron Helmet", ItemIn("Helmet Slot").ItemName);
        // Dragging the helmet back to the bag unequips it and drops armor to 0.
        Play("drag \"Helmet Slot\" BagSlot3");
        Assert.Equal(0, Stats.armor);
        Assert.Equal("Iron Helmet", ItemIn("BagSlot3").ItemName);
        Stats.ChangeHealth(-50);
        // A right click on the quick slot uses the potion, 50 + 50 = 100.
        Play("rclick QuickSlot1");
        Assert.Equal(100, Stats.currentHealth);
        Assert.Null(ItemIn("QuickSlot1"));
    }

    [Fact]
    public void DroppingOutsideTheUiPutsTheItemOnTheGround()
    {
        NewCharacter(0);
        PickUp("HealthPotion");
        // Dropped outside the UI, the potion spawns as a world prefab exactly at the avatar's
        // position after the short walk.
        Play("hold D 0.2\ndrag BagSlot1 DropItemArea");
        Assert.Null(ItemIn("BagSlot1"));
        GameObject dropped = Find("HealthPotion prefab(Clone)");
        Assert.Equal(Avatar.transform.position, dropped.transform.position);
        PickUp("IronHelmet");
        // Dropping straight from an equipment slot also unequips and removes the armor.
        Play("rclick BagSlot1\ndrag \"Helmet Slot\" DropItemArea");
        Assert.Null(ItemIn("Helmet Slot"));
        Assert.Equal(0, Stats.armor);
    }

    [Fact]
    public void HoveringShowsTheTooltip()
    {
        NewCharacter(0);
        PickUp("IronHelmet");
        Play("enter BagSlot1");
        Assert.Equal("Iron Helmet", Text("ItemName"));
        Assert.Equal("Helmet", Text("ItemType"));
        // The description gives class, required level, bonuses and price on separate lines, in
        // that order.
        Assert.Equal("Class: Any\n\nRequired level: 1\n+5 Armor\nCosts 20", Text("ItemDescription"));
        Play("exit BagSlot1");
        Assert.Null(Find("ItemTooltip"));
    }

    [Fact]
    public void SellingToTheShopEarnsMoneyAndBuyingBackSpendsIt()
    {
        NewCharacter(0);
        PickUp("IronHelmet", "HealthPotion");
        // A click on a bag slot sells: the helmet for 20, then the potion for 5, for 25 in all.
        Play("click BagSlot1\nwait 0.1");
        Assert.Equal(20, Stats.money);
        Assert.Equal("20", Text("Money"));
        Assert.Equal("Iron Helmet", ItemIn("ShopSlot1").ItemName);
        Play("click BagSlot2");
        Assert.Equal(25, Stats.money);
        Stats.money = 10;
        // With 10 money the helmet, priced at 20, cannot be bought back. The potion at 5 can,
        // leaving 5 money and landing in BagSlot1.
        Play("click ShopSlot1");
        Assert.Equal("Iron Helmet", ItemIn("ShopSlot1").ItemName);
        Play("click ShopSlot2");
        Assert.Equal(5, Stats.money);
        Assert.Equal("Health Potion", ItemIn("BagSlot1").ItemName);
        Assert.Null(ItemIn("ShopSlot2"));
        Play("press B\nhold D 1.6\nwait 3\npress B\nclick BagSlot1"); // no shop in Map1
        Assert.Equal("Health Potion", ItemIn("BagSlot1").ItemName);
        // The bag click in Map1 must neither sell nor log a stack trace from InventoryManager.
        Assert.False(Logged("at InventoryManager."));
    }

    [Fact]
    public void ItemsSavePerSlotAndLoadAtStart()
    {
        // Creating a character on slot 2 writes that slot's equipment file at once.
        NewCharacter(0, slot: 2);
        Assert.True(File.Exists(Path.Combine(Saves, "Player.Equipement2.dat")));
        PickUp("IronHelmet", "HealthPotion");
        // K saves and J reloads. The helmet equipped before K returns to its slot after being
        // unequipped, and the potion stays in BagSlot2.
        Play("rclick BagSlot1\npress K\nrclick \"Helmet Slot\"\npress J");
        Assert.Equal("Iron Helmet", ItemIn("Helmet Slot").ItemName);
        Assert.Equal("Health Potion", ItemIn("BagSlot2").ItemName);
        PickUp("OldRing");
        // The ring picked up after J survives leaving to the menu and continuing slot 2. Slot 1's
        // inventory file is never written.
        Play("press Escape\nclick BackToMainMenu\nwait 0.5\nclick Slot2\nwait 2\npress B");
        Assert.Equal("Iron Helmet", ItemIn("Helmet Slot").ItemName);
        Assert.Equal(5, Stats.armor);
        Assert.Equal("Old Ring", ItemIn("BagSlot1").ItemName);
        Assert.False(File.Exists(Path.Combine(Saves, "Player.Inventory1.dat")));
    }

    [Fact]
    public void EquipmentBonusesCountOnceAfterALoad()
    {
        NewCharacter(0);
        PickUp("KnightSword");
        // The sword's 5 strength (1 to 6) counts once, even after the load into Map1 restores the
        // equipment; unequipping brings strength back to 1.
        Play("rclick BagSlot1\nhold D 1.6\nwait 2.5\npress B");
        Assert.Equal(6, Stats.strength);
        Play("rclick \"Weapon Slot\"");
        Assert.Equal(1, Stats.strength);
    }

    [Fact]
    public void ANewCharacterOverAFilledSlotStartsWithNoItems()
    {
        NewCharacter(0);
        PickUp("IronHelmet", "HealthPotion");
        Play("rclick BagSlot1\npress Escape\nclick BackToMainMenu\nwait 0.5");
        // After the overwrite is confirmed with PromptYes, the new mage must start with empty
        // equipment, an empty bag and no armor.
        Play("click NewGame\nclick Slot1\nclick PromptYes\nclick \"New Character/Mage\"\nclick StartOffline\nwait 2\npress B");
        Assert.Null(ItemIn("Helmet Slot"));
        Assert.Null(ItemIn("BagSlot1"));
        Assert.Equal(0, Stats.armor);
    }

    [Fact]
    public void ATeammatesAvatarLeavesTheItemSavesAlone()
    {
        NewCharacter(0, start: "StartOnline");
        Play("join Bob 3 3\nwait 2");
        PickUp("HealthPotion");
        // K saves the bag while Bob's avatar is present. After quitting, slot 1's first saved
        // entry must still hold id 8.
        Play("press K\nquit");
        Assert.Equal("8", ItemSaveIO.LoadItems("Player.Inventory1").SavedSlots[0].ItemID);
    }
}
