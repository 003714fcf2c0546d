/*
 * Serializable consumable inventory split into regular, overflow and recover lists. The getters
 * return new lists, so callers can add or remove entries without touching the stored lists, though
 * the item objects are shared.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class InventoryConsumable
{
    public List<ConsumableItemData> items = new List<ConsumableItemData>();
    public List<ConsumableItemData> overflowItems = new List<ConsumableItemData>();
    public List<ConsumableItemData> recoverItems = new List<ConsumableItemData>();

    public List<ConsumableItemData> GetAllItems()
    {
        return new List<ConsumableItemData>(items);
    }

    public List<ConsumableItemData> GetAllOverflowItems()
    {
        return new List<ConsumableItemData>(overflowItems);
    }

    public List<ConsumableItemData> GetAllRecoverItems()
    {
        return new List<ConsumableItemData>(recoverItems);
    }
}
