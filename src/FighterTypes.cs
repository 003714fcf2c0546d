/// <summary>
/// The four fighter kinds that unlock entries refer to.
/// </summary>
public enum FighterTypes
{
    TWO_HANDED,
    SWORD_SHIELD,
    SPEAR,
    DUAL_WEAPON
}
