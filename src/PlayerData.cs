/*
 * Serializable snapshot of a character's level, experience, stats, skill levels, money and class,
 * filled from the live components by its constructor. The stats are saved without the bonuses of
 * the equipped items.
 */
using System;
using UnityEngine;

[System.Serializable] //does not work with monobehaviour or ifnot serializable
public class PlayerData {
    public int level;
    public int maxHealth;
    public int maxMana;
    public int exp;
    public int reqExp;
    public int skillPoints;
    public int statPoints;
    public int str;
    public int dex;
    public int intelligence;
    public int money;
    /// <summary>
    /// The constructor replaces this four-element default with the PlayerStats array itself, so
    /// both refer to the same array.
    /// </summary>
    public int[] skillLevels = new int[4];
    public int characterClass = 0;
    /// <summary>
    /// The constructor does not set this field, so it stays null after construction.
    /// </summary>
    public ItemSlot[] savedItemsInEq;

    public PlayerData (PlayerStats playerStats, PlayerLeveling playerLeveling, int charClass)
    {
        level = playerLeveling.playerLevel;
        exp = playerLeveling.currentExperience;
        reqExp = playerLeveling.requiredExperience;
        characterClass = charClass;

        maxHealth = playerStats.maxHealth;
        maxMana = playerStats.maxMana;
        skillPoints = playerStats.skillPoints;
        statPoints = playerStats.statPoints;
        str = playerStats.strength;
        dex = playerStats.dexterity;
        intelligence = playerStats.intelligence;
        skillLevels = playerStats.skillLevels;
        money = playerStats.money;

        // Equipped items add their bonuses again when they are equipped at load, so they stay out
        // of the saved stats.
        foreach (EquipementSlot slot in playerStats.GetComponentInChildren<EquipementPanel>(true).equipementSlots)
        {
            if (slot.Item is EquipableItem item)
            {
                str -= item.StrengthBonus;
                dex -= item.DexterityBonus;
                intelligence -= item.IntelligenceBonus;
            }
        }
    }



}
