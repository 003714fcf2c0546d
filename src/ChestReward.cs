/*
 * Serializable data describing what a chest contains: hard coins, guaranteed entries grouped by
 * category, random entries and guaranteed resources.
 */
using System;
using System.Collections.Generic;

public class ChestReward
{
    [Serializable]
    public class ChestRewardInfo
    {
        public int hardCoinsContent;
        /// <summary>
        /// Every list is created empty, so a newly built info has no null lists even for categories
        /// it does not use.
        /// </summary>
        public List<ItemOrLootTable> guaranteeEquipable = new List<ItemOrLootTable>();
        public List<ItemOrLootTable> ramdomContent = new List<ItemOrLootTable>();
        public List<ItemOrLootTable> guaranteeStatues = new List<ItemOrLootTable>();
        public List<ItemOrLootTable> guaranteeTransmutable = new List<ItemOrLootTable>();
        public List<ItemOrLootTable> guaranteeForgeStone = new List<ItemOrLootTable>();
        public List<ItemOrLootTable> guaranteeConsumables = new List<ItemOrLootTable>();
        public List<ResourceEntry> guaranteeResources = new List<ResourceEntry>();
    }

    [Serializable]
    public class ItemOrLootTable
    {
        public int quantityOrRolls;
        public string itemOrPath;
        public Rarity rarity;
    }

    [Serializable]
    public class ResourceEntry
    {
        /// <summary>
        /// Resource entries name their reward with a string and carry their own quantity and
        /// rarity.
        /// </summary>
        public string reward;
        public int quantity;
        public Rarity rarity;
    }
}
