/// <summary>
/// Consumable kinds; only BOOSTER items get a use button in the storehouse.
/// </summary>
public enum ConsumableType
{
    BOOSTER,
    POTION
}
