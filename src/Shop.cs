/*
 * The shop ("Shop"): a row of item slots taking the items the player sells. Left clicking one buys
 * it back for its costs, when the player has the money and room in the bag.
 */
using UnityEngine;

public class Shop : QuickBarInventory
{
    public GameObject shopUI;

    private void Awake()
    {
        OnLeftClickEvent += Buy;
    }

    private void Buy(ItemSlot itemSlot)
    {
        InventoryManager inventoryManager = FindObjectOfType<InventoryManager>();
        if (itemSlot.Item == null || inventoryManager == null || inventoryManager.inventory.IsFull())
            return;

        int costs = itemSlot.Item is EquipableItem ? ((EquipableItem)itemSlot.Item).costs : ((UsableItem)itemSlot.Item).costs;
        if (inventoryManager.Money() < costs)
        {
            Debug.Log("Not enough money for " + itemSlot.Item.ItemName);
            return;
        }
        inventoryManager.ChangeMoney(-costs);
        inventoryManager.inventory.AddItem(itemSlot.Item);
        itemSlot.Item = null;
    }
}
