/*
 * Component holding loot entries, which RandomReward filters when rolling.
 */
using System.Collections.Generic;
using UnityEngine;

public class GenericLootTable<T> : MonoBehaviour
{
    public List<T> lootItems = new List<T>();
}
