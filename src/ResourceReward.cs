/*
 * Reward asset that grants its resource type in the reward's quantity through the resources
 * manager. CanApplyReward always returns null, the reward sound is loaded from Resources, and the
 * asset name serves as its path.
 */
using UnityEngine;

public class ResourceReward : RewardSO
{
    public const string REWARD_SOUND_PATH = "Sounds/Reward";

    public ResourceTypes type;

    public override void ApplyReward(RewardCollection _reward, string _context)
    {
        FENLAREXResourcesManager.Instance.TryAdd(type, _reward.quantity);
    }

    public override string CanApplyReward(RewardCollection _reward, bool _force = false)
    {
        return null;
    }

    public override AudioClip GetAudioClip()
    {
        return Resources.Load<AudioClip>(REWARD_SOUND_PATH);
    }

    public override string GetResourcesPath()
    {
        return name;
    }
}
