/*
 * Base asset for all items. It holds a serialized ID, a display name, an icon and a world model.
 * Its virtual members are hooks that let subclasses make copies, clean up and supply tooltip text;
 * in this base, GetCopy returns the same asset and Destroy does nothing.
 */
using System.Text;
using UnityEngine;

[CreateAssetMenu]
public class Item : ScriptableObject           
{
    protected static readonly StringBuilder sb = new StringBuilder();
    public GameObject itemModel;
    [SerializeField]
    private string id;
    public string ID => id;
    public string ItemName;
    public Sprite Icon;

    private void OnValidate()
    {

    }

    public virtual Item GetCopy()
    {
        return this;
    }

    public virtual void Destroy()
    {

    }

    public virtual string GetItemType()
    {
        return "";
    }

    public virtual string GetDescription()
    {
        return "";
    }
}
