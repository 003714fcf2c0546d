/*
 * Serializable consumable settings: kind, rarity and value.
 */
using System;

[Serializable]
public class ConsumableItemDefinition
{
    public ConsumableType type;
    public Rarity rarity;
    public float value;
}
