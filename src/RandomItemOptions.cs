/// <summary>
/// Options for a random item roll: the rarity to match, where NONE accepts any, plus an extra
/// condition object.
/// </summary>
public class RandomItemOptions
{
    public readonly Rarity rarity;
    private readonly object extraCondition;

    public RandomItemOptions(Rarity _rarity, object _extraCondition)
    {
        rarity = _rarity;
        extraCondition = _extraCondition;
    }
}
