/*
 * An asset listing known items. Lookup by ID is a linear scan that returns the first match or
 * null. GetItemCopy passes the match through GetCopy, which the base Item returns unchanged.
 */
using UnityEngine;
using UnityEngine.UI;



[CreateAssetMenu]
public class ItemDatabase : ScriptableObject
{
    [SerializeField]
    private Item[] items;

    public Item GetItemReference(string itemID)
    {
        foreach (Item item in items)
        {
            if (item.ID == itemID)
            {
                return item;
            }
        }
        return null;
    }

    public Item GetItemCopy(string itemID)
    {
        Item item = GetItemReference(itemID);
        return item == null ? null : item.GetCopy();
    }
}
