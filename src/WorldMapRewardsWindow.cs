/// <summary>
/// A PendingGiftsRewardsWindow subclass that adds nothing of its own.
/// </summary>
public class WorldMapRewardsWindow : PendingGiftsRewardsWindow
{
}
