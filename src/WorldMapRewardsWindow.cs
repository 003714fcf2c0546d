using System;

public class WorldMapRewardsWindow : FENLAREXWindow
{
    public void Open(RewardsRegistry _registry)
    {
        throw new NotImplementedException();
    }
}
