/// <summary>
/// Consumable prefab that also carries the booster definition used when it is activated.
/// </summary>
public class ConsumableBoosterPrefab : ConsumableItemPrefab
{
    public ConsumableBoosterDefinition consumableDef;
}
