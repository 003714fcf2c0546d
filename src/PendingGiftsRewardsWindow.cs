/// <summary>
/// Window for one stored reward registry, set by Open(registry) before it shows. Closing applies
/// every reward with the context "gift", removes the registry from gameData.pendingRewards and
/// saves, all before the base close runs.
/// </summary>
public class PendingGiftsRewardsWindow : FENLAREXWindow
{
    public RewardsRegistry Registry { get; private set; }

    public void Open(RewardsRegistry _registry)
    {
        Registry = _registry;
        Open();
    }

    public override void Close(bool _withAnimation = true)
    {
        foreach (RewardCollection reward in Registry.rewards)
        {
            reward.ApplyReward("gift");
        }
        GameFSM.gameData.pendingRewards.Remove(Registry);
        SaveGameManager.Instance.SaveGame();
        base.Close(_withAnimation);
    }
}
