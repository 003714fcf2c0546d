using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rolls one reward from the GenericLootTable on table. Entries whose metalevel is at most the
/// given one and whose rarity matches (any rarity when NONE) become candidates. One candidate is
/// picked uniformly and instantiated, or null is returned if none qualify.
/// </summary>
public class RandomReward
{
    public int rolls;
    public GameObject table;

    public RewardCollectionMonobehavior GetReward(int _metalevel, RandomItemOptions _options)
    {
        List<RewardCollectionMonobehavior> candidates = new List<RewardCollectionMonobehavior>();
        foreach (GenericLootInfo info in table.GetComponent<GenericLootTable<GenericLootInfo>>().lootItems)
        {
            if (info.metalevel <= _metalevel && (_options.rarity == Rarity.NONE || info.item.GetRarity() == _options.rarity))
            {
                candidates.Add(info.item);
            }
        }
        return candidates.Count > 0 ? Object.Instantiate(candidates[Random.Range(0, candidates.Count)]) : null;
    }
}
