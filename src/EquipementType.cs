/*
 * Lists five equipment types, Helmet through Trinket, numbered 0 to 4 by default.
 */
using UnityEngine;

public enum EquipementType
{
    Helmet,
    Chest,
    Boots,
    Weapon,
    Trinket
}
