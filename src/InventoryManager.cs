/*
 * Coordinates the player's bag, equipment panel and quick bar. Awake wires every container's
 * click, hover and drag events to handlers here, so a drag that starts in one container is held in
 * draggedSlot and finished by whichever drop handler fires. Items move through the containers' add
 * and remove calls, and equipment also goes through the item's Equip and Unequip so stat effects
 * follow the slot. Money is stored in the player's PlayerStats; this class copies it into the text
 * each frame and adds sale prices to it. Saving and loading go through ItemSaveManager on key
 * presses, on public calls and on destruction.
 */
using Photon.Chat;
using Photon.Pun;
using Photon.Realtime;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InventoryManager : MonoBehaviour
{
    [SerializeField]
    public Inventory inventory;
    [SerializeField]
    public EquipementPanel equipementPanel;
    [SerializeField]
    ItemTooltip itemTooltip;
    [SerializeField]
    Image draggableItem;
    [SerializeField]
    DropItemArea dropItemArea;
    [SerializeField]
    QuickBarInventory quickBarInventory;
    [SerializeField]
    Shop shop;
    [SerializeField]
    Text money;
    /// <summary>
    /// True while an object named Shop exists and its shopUI is set; Update recomputes it every
    /// frame.
    /// </summary>
    public bool active = false;

    /// <summary>
    /// The slot a drag began in. Only BeginDrag sets it and EndDrag clears it, so the drop handlers
    /// see null when no drag is in progress.
    /// </summary>
    ItemSlot draggedSlot;

    private PlayerStats myPlayerStats;

    public int cash;

    private void OnValidate()
    {
        if (itemTooltip == null)
        {
            itemTooltip = FindObjectOfType<ItemTooltip>();
        }
    }
    public void Start()
    {
        // Climbs to the enclosing Canvas and then to a PlayerStats above it, so this panel must
        // sit under a Canvas inside the player object.
        myPlayerStats = gameObject.GetComponentInParent<Canvas>().GetComponentInParent<PlayerStats>();
        
    }

    public void Update()
    {
        // Reading the stat every frame means changes from ChangeMoney or Sell appear in the label
        // on the next frame.
        cash = myPlayerStats.money;
        money.text = cash.ToString();
        // When no object named Shop exists, Find returns null and GetComponent throws. The catch
        // absorbs that and clears active.
        try
        {
            shop = GameObject.Find("Shop").GetComponent<Shop>();
            if (shop.shopUI)
            {
                active = true;
            } else
            {
                active = false;
            }
            
        }
        catch
        {
            active = false;
        }
        // GetKey stays true on every frame the key is held, so holding J or K repeats the load or
        // save each frame. Equipment is handled before the bag in both cases.
        if (Input.GetKey(KeyCode.J)) // load
        {
            itemSaveManager.LoadEquipement(this);
            itemSaveManager.LoadInventory(this);
        }
        if (Input.GetKey(KeyCode.K)) // save
        {
            itemSaveManager.SaveEquipement(this);
            itemSaveManager.SaveInventory(this);
        }
    }

    /// <summary>
    /// Subscriptions are made in Awake because QuickBarInventory.Start copies its event delegates
    /// into its slots only once. A handler added after that Start would never reach the quick-bar
    /// slots.
    /// </summary>
    private void Awake()
    {
        inventory.OnLeftClickEvent += InventoryLeftClick;
        inventory.OnRightClickEvent += InventoryRightClick;

        equipementPanel.OnRightClickEvent += EquipementPanelRightClick;

        quickBarInventory.OnRightClickEvent += QuickBarRightClick;

        inventory.OnPointerEnterEvent += ShowTooltip;
        equipementPanel.OnPointerEnterEvent += ShowTooltip;
        quickBarInventory.OnPointerEnterEvent += ShowTooltip;

        inventory.OnPointerExitEvent += HideTooltip;
        equipementPanel.OnPointerExitEvent += HideTooltip;
        quickBarInventory.OnPointerExitEvent += HideTooltip;

        inventory.OnBeginDragEvent += BeginDrag;
        equipementPanel.OnBeginDragEvent += BeginDrag;
        quickBarInventory.OnBeginDragEvent += BeginDrag;

        inventory.OnEndDragEvent += EndDrag;
        equipementPanel.OnEndDragEvent += EndDrag;
        quickBarInventory.OnEndDragEvent += EndDrag;

        inventory.OnDragEvent += Drag;
        equipementPanel.OnDragEvent += Drag;
        quickBarInventory.OnDragEvent += Drag;

        inventory.OnDropEvent += Drop;
        equipementPanel.OnDropEvent += Drop;
        dropItemArea.OnDropEvent += DropItemOutsideUI;
        quickBarInventory.OnDropEvent += DropInQuickBar;
    }
    public void saveItems()
    {
        itemSaveManager.SaveEquipement(this);
        itemSaveManager.SaveInventory(this);
    }
    public void loadItems()
    {
        itemSaveManager.LoadEquipement(this);
        itemSaveManager.LoadInventory(this);
    }
    /// <summary>
    /// Writes whatever is equipped and in the bag at the moment this object is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        itemSaveManager.SaveEquipement(this);
        itemSaveManager.SaveInventory(this);
    }



    /// <summary>
    /// Left click sells while a shop is there. Equipable and usable items go to the matching Sell
    /// overload; other item types and empty slots do nothing.
    /// </summary>
    public void InventoryLeftClick(ItemSlot itemSlot)
    {
        if (itemSlot.Item is EquipableItem && active)
        {
            Sell((EquipableItem)itemSlot.Item);
        }
        else if (itemSlot.Item is UsableItem && active)
        {
            Sell((UsableItem)itemSlot.Item);
        }
    }

    [SerializeField]
    ItemSaveManager itemSaveManager;
    /// <summary>
    /// Right click equips equipable items or uses usable ones, and does nothing while the player is
    /// dead. A consumable is removed from both the bag and the quick bar, then destroyed.
    /// </summary>
    public void InventoryRightClick(ItemSlot itemSlot)
    {
        if (itemSlot.Item is EquipableItem && !myPlayerStats.IsDead)
        {
            Equip((EquipableItem)itemSlot.Item);
        }
        else if (itemSlot.Item is UsableItem && !myPlayerStats.IsDead)
        {
            UsableItem item = (UsableItem)itemSlot.Item;
            item.Use(this);

            if (item.isConsumable && !myPlayerStats.IsDead)
            {
                inventory.RemoveItem(item);
                quickBarInventory.RemoveItem(item);
                item.Destroy();
            }
        }
    }

    /// <summary>
    /// Uses the item without consulting IsDead. A consumable is cleared only from the quick bar and
    /// then destroyed.
    /// </summary>
    public void QuickBarRightClick (ItemSlot itemSlot)
    {
        if (itemSlot.Item is UsableItem)
        {
            UsableItem item = (UsableItem)itemSlot.Item;
            item.Use(this);

            if (item.isConsumable)
            {
                quickBarInventory.RemoveItem(item);
                item.Destroy();
            }
        }
    }

    private void EquipementPanelRightClick(ItemSlot itemSlot)
    {
        if (itemSlot.Item is EquipableItem)
        {
            Unequip((EquipableItem)itemSlot.Item);
        }
    }

    private void ShowTooltip(ItemSlot itemSlot)
    {
        if (itemSlot.Item != null)
        {
            
            itemTooltip.ShowTooltip(itemSlot.Item);
        }
    }

    private void HideTooltip(ItemSlot itemSlot)
    {
        itemTooltip.HideTooltip();
    }

    /// <summary>
    /// A dead player cannot start a drag. The floating image takes the item's icon and is placed at
    /// the pointer.
    /// </summary>
    private void BeginDrag(ItemSlot itemSlot)
    {
        if (itemSlot.Item != null && !myPlayerStats.IsDead)
        {
            draggedSlot = itemSlot;
            draggableItem.sprite = itemSlot.Item.Icon;
            draggableItem.transform.position = Input.mousePosition;
            draggableItem.enabled = true;
        }

        
    }

    /// <summary>
    /// Unity's event system raises OnDrop before OnEndDrag. The drop handlers therefore still see
    /// draggedSlot before it is cleared here.
    /// </summary>
    private void EndDrag(ItemSlot itemSlot)
    {
        draggedSlot = null;
        draggableItem.enabled = false;

    }

    /// <summary>
    /// Drag events also fire when BeginDrag refused the slot, so the image's enabled flag decides
    /// whether it follows the pointer.
    /// </summary>
    private void Drag(ItemSlot itemSlot)
    {
        if (draggableItem.enabled)
        {
            draggableItem.transform.position = Input.mousePosition;
        }

    }

    /// <summary>
    /// Swaps only when each slot accepts the other's item, and the check runs with a null item when
    /// the target is empty. Equip and Unequip run before the swap. For example, dragging an
    /// equipped sword onto a bag slot that holds another sword unequips the first, equips the
    /// second, and then trades them. A move between two bag slots calls neither.
    /// </summary>
    private void Drop(ItemSlot dropItemSlot)
    {
        if (draggedSlot == null) return;

        if (dropItemSlot.CanReceiveItem(draggedSlot.Item) && draggedSlot.CanReceiveItem(dropItemSlot.Item))
        {
            EquipableItem dragItem = draggedSlot.Item as EquipableItem;
            EquipableItem dropItem = dropItemSlot.Item as EquipableItem;

            if (draggedSlot is EquipementSlot)
            {
                if (dragItem != null) dragItem.Unequip();
                if (dropItem != null) dropItem.Equip();
            }
            if (dropItemSlot is EquipementSlot)
            {
                if (dragItem != null) dragItem.Equip();
                if (dropItem != null) dropItem.Unequip();

            }

            Item draggedItem = draggedSlot.Item;
            draggedSlot.Item = dropItemSlot.Item;
            dropItemSlot.Item = draggedItem;
        }


    }
    /// <summary>
    /// Only usable items move onto the quick bar. The swap then sends the quick-bar item, which may
    /// be null, back to the source slot.
    /// </summary>
    private void DropInQuickBar(ItemSlot dropItemSlot)
    {
        if (draggedSlot == null) return;

        if (dropItemSlot.CanReceiveItem(draggedSlot.Item) && draggedSlot.CanReceiveItem(dropItemSlot.Item))
        {
           if (draggedSlot.Item is UsableItem)
            {
                Item draggedItem = draggedSlot.Item;
                draggedSlot.Item = dropItemSlot.Item;
                dropItemSlot.Item = draggedItem;
            }

           
        }
    }

    /// <summary>
    /// An equipped item's bonuses come off, then the item's Destroy runs before the slot is
    /// cleared. The network prefab is named from the slot Image's sprite plus " prefab" under an
    /// Items path, so a sprite named Potion spawns "Potion prefab". PhotonNetwork.Instantiate loads
    /// it from Resources and creates it for every client at the position two parents above this
    /// object.
    /// </summary>
    private void DropItemOutsideUI()
    {
        if (draggedSlot == null) return;

        if (draggedSlot is EquipementSlot) ((EquipableItem)draggedSlot.Item).Unequip();
        draggedSlot.Item.Destroy();

        string prefabName = draggedSlot.gameObject.GetComponent<Image>().sprite.name + " prefab";
        PhotonNetwork.Instantiate(Path.Combine("Items", prefabName), transform.parent.parent.position, transform.rotation, 0);

        draggedSlot.Item = null;
    }

    /// <summary>
    /// Nothing happens when CheckItemRequirements leaves canEquip false. The item is removed from
    /// the bag first and added back if the panel refuses it. An item it replaces returns to the bag
    /// and is unequipped before the new item's Equip runs.
    /// </summary>
    public void Equip(EquipableItem item)
    {
       
            item.CheckItemRequirements();
            if (item.canEquip == true)
            {
                if (inventory.RemoveItem(item))
                {
                    EquipableItem previousItem;
                    if (equipementPanel.AddItem(item, out previousItem))
                    {
                        if (previousItem != null)
                        {
                            inventory.AddItem(previousItem);
                            previousItem.Unequip();
                        }
                        item.Equip();
                    }
                    else
                    {
                        inventory.AddItem(item);
                    }
                }
            }
        
            
        
        
    }

    /// <summary>
    /// Nothing changes if the bag is full, so in that case the item stays equipped.
    /// </summary>
    public void Unequip(EquipableItem item)
    {
        if (!inventory.IsFull() && equipementPanel.RemoveItem(item))
        {
            item.Unequip();
            inventory.AddItem(item);
        }
    }

    /// <summary>
    /// The shop receives a copy made with Instantiate while the original leaves the bag, and the
    /// item's costs are added to the money.
    /// </summary>
    public void Sell(EquipableItem item)
    {
        shop = GameObject.Find("Shop").GetComponent<Shop>();
        inventory.RemoveItem(item);
        shop.AddItem(Instantiate(item));
        myPlayerStats.money += item.costs;


    }
    public void Sell(UsableItem item)
    {
        shop = GameObject.Find("Shop").GetComponent<Shop>();
        inventory.RemoveItem(item);
        shop.AddItem(Instantiate(item));
        myPlayerStats.money += item.costs;

    }

    /// <summary>
    /// Adds amount to the stored money; a negative value subtracts.
    /// </summary>
    public void ChangeMoney(int amount)
    {
        myPlayerStats.money += amount;
    }
    public int Money()
    {
        return myPlayerStats.money;
    }
}
