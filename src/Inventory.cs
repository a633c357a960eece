/*
 * The player's bag, found as "InventoryPanel". It has the quick bar's shape: a row of item slots
 * whose events it re-raises, with add, remove and full checks in slot order.
 */
public class Inventory : QuickBarInventory
{
}
