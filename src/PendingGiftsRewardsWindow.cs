using System;

public class PendingGiftsRewardsWindow : FENLAREXWindow
{
    public void Open(RewardsRegistry _registry)
    {
        throw new NotImplementedException();
    }
}
