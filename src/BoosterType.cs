/// <summary>
/// Kinds of booster, used as the keys for tracking active boosters.
/// </summary>
public enum BoosterType
{
    GOLD,
    EXPERIENCE,
    FAME
}
