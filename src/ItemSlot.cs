/*
 * One UI slot holding an item. The Image on the same object shows the item's icon and is hidden
 * while the slot is empty. Left and right clicks, pointer enter and exit, and the drag and drop
 * steps are raised as events carrying this slot, for the container and InventoryManager to handle.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ItemSlot : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler
{
    [SerializeField]
    Image image;

    public event Action<ItemSlot> OnLeftClickEvent;
    public event Action<ItemSlot> OnRightClickEvent;
    public event Action<ItemSlot> OnPointerEnterEvent;
    public event Action<ItemSlot> OnPointerExitEvent;
    public event Action<ItemSlot> OnBeginDragEvent;
    public event Action<ItemSlot> OnDragEvent;
    public event Action<ItemSlot> OnEndDragEvent;
    public event Action<ItemSlot> OnDropEvent;

    private Item item;
    public Item Item
    {
        get { return item; }
        set
        {
            item = value;
            if (image == null)
                image = GetComponent<Image>();
            if (item == null)
            {
                image.enabled = false;
            }
            else
            {
                image.sprite = item.Icon;
                image.enabled = true;
            }
        }
    }

    public virtual bool CanReceiveItem(Item item)
    {
        return true;
    }

    protected virtual void OnValidate()
    {
        if (image == null)
            image = GetComponent<Image>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left && OnLeftClickEvent != null)
            OnLeftClickEvent(this);
        else if (eventData.button == PointerEventData.InputButton.Right && OnRightClickEvent != null)
            OnRightClickEvent(this);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (OnPointerEnterEvent != null)
            OnPointerEnterEvent(this);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (OnPointerExitEvent != null)
            OnPointerExitEvent(this);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (OnBeginDragEvent != null)
            OnBeginDragEvent(this);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (OnDragEvent != null)
            OnDragEvent(this);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (OnEndDragEvent != null)
            OnEndDragEvent(this);
    }

    public void OnDrop(PointerEventData eventData)
    {
        if (OnDropEvent != null)
            OnDropEvent(this);
    }
}
