/*
 * Base for loot components, each of which must report its Rarity.
 */
using UnityEngine;

public abstract class AbstractLootItem : MonoBehaviour
{
    public abstract Rarity GetRarity();
}
