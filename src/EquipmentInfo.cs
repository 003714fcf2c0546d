/*
 * Serializable equipment data holding a rarity.
 */
using System;

[Serializable]
public class EquipmentInfo
{
    public Rarity rarity;
}
