/*
 * Inventory entry that stores only the Resources path of its consumable prefab.
 */
using System;

[Serializable]
public class ConsumableItemData
{
    public string objPath;
}
