/*
 * Consumable prefab component that exposes its serialized definition, its rarity and the path of
 * its info prefab.
 */
using UnityEngine;

public class ConsumableItemPrefab : MonoBehaviour
{
    [SerializeField]
    private ConsumableItemDefinition itemDefinition = null;

    public string infoPrefabPath;

    public Rarity GetRarity()
    {
        return GetConsumableItemDefinition().rarity;
    }

    public ConsumableItemDefinition GetConsumableItemDefinition()
    {
        return itemDefinition;
    }
}
