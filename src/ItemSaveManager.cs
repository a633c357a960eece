/*
 * Saves and restores one character slot's inventory and equipped items as arrays of item IDs,
 * passing them to ItemSaveIO under names made of "Player.", a base name and the slot number. Start
 * waits until PlayerInfo reports synced data, then appends the slot to both base names, so the
 * save and load methods use the right files only after Start has run. Saving stores just each
 * slot's item ID, or null for an empty slot. Loading rebuilds items from ItemDatabase copies:
 * inventory items go back by index, and each saved equipment item is added to the inventory before
 * it is equipped.
 */
using UnityEngine;
using System.Collections;

//IO
using System.IO;
using System.Linq;

public class ItemSaveManager : MonoBehaviour
{

    [SerializeField]
    private ItemDatabase itemDatabase;
    PlayerInfo playerInfo;
    public int usedSlot;

    private string InventoryFileName = "Inventory";
    private string EquipementFileName = "Equipement";

    // Use this for initialization
    IEnumerator Start()
    {
        // Each pass asks MenuController to resync and then fetches PlayerInfo again; the loop runs
        // inside Start, a frame apart, and ends only once updatedInfo is true.
        do
        {
            try
            {
                MenuController menuController = GameObject.Find("MenuController").GetComponent<MenuController>();
                menuController.syncPlayerInfo();
            }
            catch
            {
                Debug.LogError("Error synchronising playerInfo");
            }
            playerInfo = GameObject.Find("PlayerInfo").GetComponent<PlayerInfo>();
            if (!playerInfo.updatedInfo) yield return null;
        } while (!playerInfo.updatedInfo);
        // For slot 2 the names become Inventory2 and Equipement2, so the files are read as
        // Player.Inventory2 and Player.Equipement2.
        usedSlot = playerInfo.currentSlot;
        //Adding usedSlot to the filename to achieve different saves for different characters
        InventoryFileName = InventoryFileName + System.Convert.ToString(usedSlot);
        EquipementFileName = EquipementFileName + System.Convert.ToString(usedSlot);
    }

    /// <summary>
    /// Checks only for the equipment file, at persistentDataPath/Player.&lt;equipment name&gt;.dat.
    /// </summary>
    public bool checkIfFileExists()
    {
        if (System.IO.File.Exists(Application.persistentDataPath + "/Player." + EquipementFileName + ".dat"))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void LoadInventory(InventoryManager inventoryManager)
    {
        string filename = "Player." + InventoryFileName;

        ItemContainerSaveData itemContainerData = ItemSaveIO.LoadItems(filename);

        // No data of the player found
        if (itemContainerData == null)
            return;

        // Check each saved item
        for (int i = 0; i < itemContainerData.SavedSlots.Length; i++)
        {
            // Saved entry i goes back into inventory slot i, so the inventory needs at least as
            // many slots as were saved.
            ItemSlot itemSlot = inventoryManager.inventory.itemSlots[i];

            ItemSlotSaveData itemSlotSaveData = itemContainerData.SavedSlots[i];

            if (itemSlotSaveData == null)
            {
                // No item saved at the index, empty the slot
                itemSlot.Item = null;
            }
            else
            {
                // Set item at the index to the saved one
                itemSlot.Item = itemDatabase.GetItemCopy(itemSlotSaveData.ItemID);
            }

        }
    }

    public void LoadEquipement(InventoryManager inventoryManager)
    {
        string filename = "Player." + EquipementFileName;
        ItemContainerSaveData itemContainerData = ItemSaveIO.LoadItems(filename);

        if (itemContainerData == null)
            return;

        foreach (ItemSlotSaveData itemSlotSaveData in itemContainerData.SavedSlots)
        {

            if (itemSlotSaveData == null)
            {
                continue;
            }

            // The saved ID must belong to an equipable item, because the copy is cast to
            // EquipableItem for equipping.
            Item item = itemDatabase.GetItemCopy(itemSlotSaveData.ItemID);
            inventoryManager.inventory.AddItem(item);
            inventoryManager.Equip((EquipableItem)item);
        }
    }

    public void SaveInventory(InventoryManager inventoryManager)
    {
        SaveItems(inventoryManager.inventory.itemSlots, InventoryFileName);
    }

    public void SaveEquipement(InventoryManager inventoryManager)
    {
        SaveItems(inventoryManager.equipementPanel.equipementSlots, EquipementFileName);
    }

    private void SaveItems(System.Collections.Generic.IList<ItemSlot> itemSlots, string fileName)
    {
        // Only the owner's items belong in this client's save files.
        if (!GetComponentInParent<Photon.Pun.PhotonView>().IsMine)
            return;
        string filename = "Player." + fileName;
        // Save the items
        // Create item container aka. player's inventory
        ItemContainerSaveData itemContainer = new ItemContainerSaveData(itemSlots.Count);

        // Loop trough item slots
        for (int i = 0; i < itemContainer.SavedSlots.Length; i++)
        {
            ItemSlot itemslot = itemSlots[i];

            // Check if item slot is empty
            if (itemslot.Item == null)
            {
                itemContainer.SavedSlots[i] = null;
            }
            else
            {
                // Save item ID to the slot
                itemContainer.SavedSlots[i] = new ItemSlotSaveData(itemslot.Item.ID);
            }
        }

        ItemSaveIO.SaveItems(itemContainer, filename);
    }
}
