/*
 * Serializable batch of rewards with a chest path, flags and a message. Rewards are collected with
 * RegisterReward or the helper, can be counted, and can be parked in gameData.pendingRewards to be
 * claimed later.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class RewardsRegistry
{
    public string chestPath;
    public bool rewardExist;
    public bool isAGift;
    public string msg;
    public List<RewardCollection> rewards = new List<RewardCollection>();

    public void RegisterReward(RewardCollection _reward)
    {
        rewards.Add(_reward);
    }

    public void RegisterFixedRewardsHelper(RewardCollection[] _rewards)
    {
        foreach (RewardCollection reward in _rewards)
        {
            // Null slots in the array are skipped.
            if (reward != null)
            {
                RegisterReward(reward);
            }
        }
    }

    public int GetTotalNumberOfRewards(bool _countResources)
    {
        int count = 0;
        foreach (RewardCollection reward in rewards)
        {
            // With _countResources false, ResourceReward entries are left out: two resources and
            // one item count as 1.
            if (_countResources || !(reward.rewardType is ResourceReward))
            {
                count++;
            }
        }
        return count;
    }

    public void StoreInPendingRewards()
    {
        GameFSM.gameData.StorePendingReward(this);
    }
}
