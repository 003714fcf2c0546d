/*
 * A reward asset that, when applied, adds one random statue fighter to the saved game's fighter
 * list for each unit of the reward's quantity. Each fighter is picked using this asset, the HQ
 * level and a list of every FighterTypes value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StatueSO : RewardSO
{
    public Rarity rarity;

    public override void ApplyReward(RewardCollection _reward, string _context)
    {
        List<FighterTypes> allowedTypes = new List<FighterTypes>((FighterTypes[])Enum.GetValues(typeof(FighterTypes)));
        for (int i = 0; i < _reward.quantity; i++)
        {
            GameFSM.gameData.fighters.Add(FighterManager.Instance.GetRandomStatueFighter(this, GameFSM.gameData.GetHqLevel(), allowedTypes));
        }
    }

    public override string CanApplyReward(RewardCollection _reward, bool _force = false)
    {
        // Returns null for every reward, whatever _force is.
        return null;
    }

    public override AudioClip GetAudioClip()
    {
        return Resources.Load<AudioClip>(ResourceReward.REWARD_SOUND_PATH);
    }

    public override string GetResourcesPath()
    {
        return "Statues/" + name;
    }
}
