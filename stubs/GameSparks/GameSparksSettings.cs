// Stand-in for the GameSparks SDK's settings asset: which backend, preview or live, the game talks to.
public class GameSparksSettings
{
    public static bool PreviewBuild { get; set; }
}
