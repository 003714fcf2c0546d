/*
 * Loot item component that holds a RewardCollection and forwards claiming and rarity to it, so
 * reward must be assigned before either call.
 */
using System.Collections.Generic;
using UnityEngine;


public class RewardCollectionMonobehavior : AbstractLootItem
{
    public RewardCollection reward = null;
	public Dictionary<string, Dictionary<string, int>> reductionRegistry = new Dictionary<string, Dictionary<string, int>>();

    public void ApplyReward(string _context)
    {
        reward.ApplyReward(_context);
    }

    public override Rarity GetRarity()
    {
        return reward.rarity;
    }
}
