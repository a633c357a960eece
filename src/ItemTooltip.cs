/*
 * Fills three text fields with an item's name, type and description, then activates itself. Hiding
 * only deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemTooltip : MonoBehaviour
{
    [SerializeField]
    private Text ItemNameText;
    [SerializeField]
    private Text ItemTypeText;
    [SerializeField]
    private Text ItemDescriptionText;




    public void ShowTooltip(Item item)
    {
        ItemNameText.text = item.ItemName;
        ItemTypeText.text = item.GetItemType();
        ItemDescriptionText.text = item.GetDescription();
        gameObject.SetActive(true);

    }

    public void HideTooltip()
    {
        gameObject.SetActive(false);
    }
}
