/*
 * A quick bar of item slots. It re-raises each slot's pointer and drag events as its own, so
 * InventoryManager can handle them. Add, remove and full checks scan the slots in order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;
using Photon.Pun;

public class QuickBarInventory : MonoBehaviour
{
    [FormerlySerializedAs("items")]
    [SerializeField]
    List<Item> startingItems;

    [SerializeField]
    Transform itemsParent;
    public ItemSlot[] itemSlots;
    public event Action<ItemSlot> OnLeftClickEvent;
    public event Action<ItemSlot> OnPointerEnterEvent;
    public event Action<ItemSlot> OnPointerExitEvent;
    public event Action<ItemSlot> OnRightClickEvent;

    public event Action<ItemSlot> OnBeginDragEvent;
    public event Action<ItemSlot> OnEndDragEvent;
    public event Action<ItemSlot> OnDragEvent;
    public event Action<ItemSlot> OnDropEvent;

    

    private void Start()
    {
       
        // Adding an event to a slot copies only the handlers subscribed at this moment, so
        // subscribers that arrive after Start are never called by the slots. A null event adds
        // nothing.
        for (int i = 0; i < itemSlots.Length; i++)
        {
            itemSlots[i].OnPointerEnterEvent += OnPointerEnterEvent;
            itemSlots[i].OnPointerExitEvent += OnPointerExitEvent;
            itemSlots[i].OnLeftClickEvent += OnLeftClickEvent;
            itemSlots[i].OnRightClickEvent += OnRightClickEvent;
            itemSlots[i].OnBeginDragEvent += OnBeginDragEvent;
            itemSlots[i].OnEndDragEvent += OnEndDragEvent;
            itemSlots[i].OnDragEvent += OnDragEvent;
            itemSlots[i].OnDropEvent += OnDropEvent;
        }
        
    }


    
    /// <summary>
    /// In the editor, the slot array is refilled from the children of itemsParent, in hierarchy
    /// order, whenever a value changes.
    /// </summary>
    private void OnValidate()
    {
        if (itemsParent != null)
            itemSlots = itemsParent.GetComponentsInChildren<ItemSlot>();
    }

    /// <summary>
    /// Fills the first empty slot and returns false when every slot is taken. For example, with
    /// slots [potion, empty, empty] the item goes to index 1.
    /// </summary>
    public bool AddItem (Item item)
    {

        for (int i = 0; i < itemSlots.Length; i++)
        {
            if (itemSlots[i].Item == null)
            {
                itemSlots[i].Item = item;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Matches by reference, so only the exact instance is cleared, and only its first occurrence.
    /// </summary>
    public bool RemoveItem(Item item)
    {
        for (int i = 0; i < itemSlots.Length; i++)
        {
            if (itemSlots[i].Item == item)
            {
                itemSlots[i].Item = null;
                return true;

            }
        }
        return false;
    }

    /// <summary>
    /// Matches by ID and returns the first item found, or null. Empty slots are skipped, so a null
    /// item is never compared.
    /// </summary>
    public Item RemoveItem(string itemID)
    {
        for (int i = 0; i < itemSlots.Length; i++)
        {
            Item item = itemSlots[i].Item;
            if (item != null && item.ID == itemID)
            {
                itemSlots[i].Item = null;
                return item;

            }
        }
        return null;
    }

    /// <summary>
    /// True only when no slot is empty; a bar with zero slots counts as full.
    /// </summary>
    public bool IsFull()
    {
        for (int i = 0; i < itemSlots.Length; i++)
        {
            if (itemSlots[i].Item == null)
            {
                return false;
            }
        }
        return true;
    }
}
