/// <summary>
/// Item rarity tiers R1 to R5, with NONE used to match any rarity.
/// </summary>
public enum Rarity
{
    NONE,
    R1,
    R2,
    R3,
    R4,
    R5
}
