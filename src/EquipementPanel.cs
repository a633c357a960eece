/*
 * The equipment panel: one EquipementSlot per EquipementType, with the quick bar's events and
 * removal. Adding an item puts it into the slot of its type and hands back what was there.
 */
using UnityEngine;

public class EquipementPanel : QuickBarInventory
{
    public EquipementSlot[] equipementSlots;

    private void Awake()
    {
        itemSlots = equipementSlots;
    }

    public bool AddItem(EquipableItem item, out EquipableItem previousItem)
    {
        for (int i = 0; i < equipementSlots.Length; i++)
        {
            if (equipementSlots[i].EquipementType == item.EquipementType)
            {
                previousItem = (EquipableItem)equipementSlots[i].Item;
                equipementSlots[i].Item = item;
                return true;
            }
        }
        previousItem = null;
        return false;
    }
}
