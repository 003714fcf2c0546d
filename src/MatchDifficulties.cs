public enum MatchDifficulties
{
    NORMAL,
    HARD
}
