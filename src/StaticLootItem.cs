/*
 * A serializable loot entry that carries only a string ID.
 */
using System;

[Serializable]
public class StaticLootItem
{
    public string ID;
}
