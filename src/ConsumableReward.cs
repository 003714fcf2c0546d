/*
 * Reward that adds consumable inventory entries pointing at the Resources path of its item prefab.
 */
using UnityEngine;

public class ConsumableReward : RewardSO
{
    public ConsumableItemPrefab itemPrefab;

    public override void ApplyReward(RewardCollection _reward, string _context)
    {
        // Adds one separate entry per unit, so a quantity of 3 adds three entries; zero or less
        // adds none.
        for (int i = 0; i < _reward.quantity; i++)
        {
            GameFSM.gameData.inventoryConsumable.items.Add(new ConsumableItemData { objPath = GetResourcesPath() });
        }
    }

    public override string CanApplyReward(RewardCollection _reward, bool _force = false)
    {
        // Returns null when the reward can be applied, otherwise a localized error message.
        return itemPrefab == null ? RebornLocalization.Get("REWARD_ITEM_MISSING") : null;
    }

    public override AudioClip GetAudioClip()
    {
        return Resources.Load<AudioClip>(ResourceReward.REWARD_SOUND_PATH);
    }

    public override string GetResourcesPath()
    {
        return "Items/Consumables/" + itemPrefab.name;
    }
}
