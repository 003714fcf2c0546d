/// <summary>
/// Phases of a clan war, running from no war through search, preview, war and result calculation to
/// the end.
/// </summary>
public enum ClanWarState
{
    None,
    Searching,
    InPreview,
    InWar,
    CalculateWarResults,
    Ended
}
