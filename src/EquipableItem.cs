/*
 * An item asset carrying stat and armor bonuses with level and class requirements. Equip and
 * Unequip find the spawned PlayerAvatar(Clone) and add or subtract the bonuses on its PlayerStats,
 * but only while the requirement check passes. CheckItemRequirements runs the same check alone and
 * records the result in canEquip, which EquipementSlot reads. GetDescription builds tooltip text
 * in the inherited sb buffer.
 */
using UnityEngine;

[CreateAssetMenu]
public class EquipableItem : Item
{
    public int StrengthBonus;
    public int DexterityBonus;
    public int IntelligenceBonus;
    public int Requiredlevel;
    public int armorBonus;
    /// <summary>
    /// Compared with AvatarSetup.characterValue. A value of 3 lets any class use the item.
    /// </summary>
    public int itemClass;
    public string nameClass;
    public int costs;
    
    [Space]
    public EquipementType EquipementType;
    /// <summary>
    /// Rewritten by Equip and CheckItemRequirements every time they run.
    /// </summary>
    public bool canEquip = true;


    public override Item GetCopy()
    {
        return Instantiate(this);
    }

    public override void Destroy()
    {
        Destroy(this);
    }

    public void Equip()
    {
        
        PlayerLeveling PlayerLvl = GameObject.Find("PlayerAvatar(Clone)").GetComponent<PlayerLeveling>();
        AvatarSetup playerState = GameObject.Find("PlayerAvatar(Clone)").GetComponent<AvatarSetup>();
        // For example, Requiredlevel 5 at player level 4 fails, setting canEquip false and leaving
        // stats unchanged.
        if (PlayerLvl.playerLevel >= Requiredlevel && (playerState.characterValue == itemClass || itemClass == 3))
        {
            canEquip = true;
        PlayerStats stats = GameObject.Find("PlayerAvatar(Clone)").GetComponent<PlayerStats>();

        if (StrengthBonus != 0)
            stats.strength += StrengthBonus;

        if (DexterityBonus != 0)
            stats.dexterity += DexterityBonus;

        if (IntelligenceBonus != 0)
            stats.intelligence += IntelligenceBonus;

        // Armor applies only to helmets, chests and boots. Other types ignore armorBonus here and
        // in the description.
        if (armorBonus != 0)
        {
            if (this.EquipementType == EquipementType.Helmet || this.EquipementType == EquipementType.Chest || this.EquipementType == EquipementType.Boots)
                stats.armor += armorBonus;
        }
        }
        else
        {
            canEquip = false;
        }
    }

    public void Unequip()
    {
        PlayerLeveling PlayerLvl = GameObject.Find("PlayerAvatar(Clone)").GetComponent<PlayerLeveling>();
        AvatarSetup playerState = GameObject.Find("PlayerAvatar(Clone)").GetComponent<AvatarSetup>();

        // Uses the same check as Equip, so bonuses are removed only while the player still meets
        // it.
        if (PlayerLvl.playerLevel >= Requiredlevel && (playerState.characterValue == itemClass || itemClass == 3))
        {
            PlayerStats stats = GameObject.Find("PlayerAvatar(Clone)").GetComponent<PlayerStats>();

            if (StrengthBonus != 0)
                stats.strength -= StrengthBonus;

            if (DexterityBonus != 0)
                stats.dexterity -= DexterityBonus;

            if (IntelligenceBonus != 0)
                stats.intelligence -= IntelligenceBonus;

            if (armorBonus != 0)
            {
                if (this.EquipementType == EquipementType.Helmet || this.EquipementType == EquipementType.Chest || this.EquipementType == EquipementType.Boots)
                    stats.armor -= armorBonus;
            }
        }
    }

    public void CheckItemRequirements()
    {
        PlayerLeveling PlayerLvl = GameObject.Find("PlayerAvatar(Clone)").GetComponent<PlayerLeveling>();
        AvatarSetup playerState = GameObject.Find("PlayerAvatar(Clone)").GetComponent<AvatarSetup>();

        if (PlayerLvl.playerLevel >= Requiredlevel && (playerState.characterValue == itemClass || itemClass == 3))
        {
            canEquip = true;
        }
        else
        {
            canEquip = false;
        }
    }


    public override string GetItemType()
    {
        return EquipementType.ToString();
    }

    public override string GetDescription()
    {
        // Clears the shared buffer so text from an earlier call does not carry over.
        sb.Length = 0;
        sb.AppendLine("Class: " + nameClass);
        // Because the Class line already ends in a newline, the line break added here leaves a
        // blank line. For example, a level-5 chest with 3 armor and 2 strength reads: Class, blank
        // line, Required level: 5, +3 Armor, +2 Strength, Costs.
        AddLvl(Requiredlevel);
        if(this.EquipementType == EquipementType.Helmet || this.EquipementType == EquipementType.Chest || this.EquipementType == EquipementType.Boots)
            AddStat(armorBonus, "Armor");
        AddStat(StrengthBonus, "Strength");
        AddStat(DexterityBonus, "Dexterity");
        AddStat(IntelligenceBonus, "Intelligence");

        return sb.ToString() + "\nCosts " + costs;
    }

    private void AddStat(float value, string statName)
    {
        if (value == 0)
            return;

        if (sb.Length > 0)
            sb.AppendLine();

        // Negative values keep their own minus sign; only positive values get a plus.
        if (value > 0)
            sb.Append("+");

        sb.Append(value);
        sb.Append(" ");
        sb.Append(statName);
    }

    private void AddLvl(float value)
    {
        if (value == 0)
            return;

        if (sb.Length > 0)
            sb.AppendLine();

        sb.Append("Required level: ");
        sb.Append(value);
    }
}
