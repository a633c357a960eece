/*
 * Turns a UI drop onto this object into the parameterless OnDropEvent, raised only when something
 * is subscribed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;

public class DropItemArea : MonoBehaviour, IDropHandler
{
    public event Action OnDropEvent;

    public void OnDrop(PointerEventData eventData)
    {
        if (OnDropEvent != null)
            OnDropEvent.Invoke();
    }

}
