public class WorldMapRewardsWindow : FENLAREXWindow
{
    public RewardsRegistry Registry { get; private set; }

    public void Open(RewardsRegistry _registry)
    {
        Registry = _registry;
        Open();
    }
}
