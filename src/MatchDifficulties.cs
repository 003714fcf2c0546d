/// <summary>
/// Match difficulty passed to multiplayer combat; NORMAL is the only value.
/// </summary>
public enum MatchDifficulties
{
    NORMAL
}
