using System;
using UnityEngine;

public class StatueSO : RewardSO
{
    public Rarity rarity;

    public override void ApplyReward(RewardCollection _reward, string _context)
    {
        throw new NotImplementedException();
    }

    public override string CanApplyReward(RewardCollection _reward, bool _force = false)
    {
        throw new NotImplementedException();
    }

    public override AudioClip GetAudioClip()
    {
        throw new NotImplementedException();
    }

    public override string GetResourcesPath()
    {
        throw new NotImplementedException();
    }
}
