/*
 * An equipment slot that accepts being emptied, or an EquipableItem of its own EquipementType
 * whose requirements the player currently meets.
 */
using UnityEngine;

public class EquipementSlot : ItemSlot
{
    public EquipementType EquipementType;

    protected override void OnValidate()
    {
        base.OnValidate();
        // Names the object after its type in the editor, such as "Helmet Slot".
        gameObject.name = EquipementType.ToString() + " Slot";
    }

    public override bool CanReceiveItem(Item item)
    {
        // Null is accepted so the slot can be emptied.
        if (item == null)
        {
            return true;
        }
        EquipableItem equipableItem = item as EquipableItem;
        if (equipableItem == null)
        {
            return false;
        }
        // Refreshes canEquip against the player's current level and class before deciding.
        equipableItem.CheckItemRequirements();
        if (equipableItem.canEquip)
        {
            return equipableItem != null && equipableItem.EquipementType == EquipementType;
        }
        else
        {
            return false;
        }


    }
}
