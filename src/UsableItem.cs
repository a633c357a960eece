/*
 * An item that changes health and mana when used. It has a flag marking it as consumable and a
 * sale cost, and its tooltip text is built from its amounts.
 */
using UnityEngine;



[CreateAssetMenu]

public class UsableItem : Item
{
    public bool isConsumable;

    /// <summary>
    /// Fractions of the maximum, not fixed points.
    /// </summary>
    public float HealthAmount;
    public float ManaAmount;
    public int costs;




    /// <summary>
    /// Stats come from the player that holds invManager. Amounts are
    /// scaled by the maximum and truncated: 0.25 with maxHealth 150 gives 37.5, which is applied as
    /// 37.
    /// </summary>
    public void Use(InventoryManager invManager)
    {
        PlayerStats stats = invManager.GetComponentInParent<PlayerStats>();
        stats.ChangeHealth((int)(HealthAmount * stats.maxHealth));
        stats.ChangeMana((int)(ManaAmount * stats.maxMana));
    }



    public override string GetItemType()
    {
        return isConsumable ? "Consumable" : "Usable";
    }

    public override string GetDescription()
    {
        // Amounts that are not positive are left out. For example, 0.5 health and 0 mana gives
        // "Regenerates 50% health." with the cost on a new line, and if neither amount is positive
        // the text is empty.
        if (HealthAmount > 0 && ManaAmount <= 0)
        {
            return "Regenerates " + HealthAmount * 100 + "% health." + "\nCosts " + costs;
        }
        else if (ManaAmount > 0 && HealthAmount <= 0)
        {
            return "Regenerates " + ManaAmount * 100 + "% mana." + "\nCosts " + costs;
        }
        else if (HealthAmount > 0 && ManaAmount > 0)
        {
            return "Regenerates " + HealthAmount * 100 + "% health." + "\nRegenerates " + ManaAmount*100 + "% mana." + "\nCosts " + costs;
        }
        else
        {
            return "";
        }
    }
}
