using System;

[Serializable]
public class RewardsRegistry
{
    public string chestPath;
    public bool rewardExist;
    public bool isAGift;
    public string msg;

    public void RegisterReward(RewardCollection _reward)
    {
        throw new NotImplementedException();
    }

    public void RegisterFixedRewardsHelper(RewardCollection[] _rewards)
    {
        throw new NotImplementedException();
    }

    public int GetTotalNumberOfRewards(bool _flag)
    {
        throw new NotImplementedException();
    }

    public void StoreInPendingRewards()
    {
        throw new NotImplementedException();
    }
}
