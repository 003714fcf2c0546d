/*
 * Serializable reward entry: a RewardSO type plus a quantity and a rarity, with a per-instance
 * claimed flag so that ApplyReward applies at most once. rewardType is left out of JSON.
 * LoadAndIni rebuilds it from a type and a Resources path, wrapping item prefabs in new runtime
 * EquipableReward or ConsumableReward instances.
 */
using System;

using UnityEngine;

using Newtonsoft.Json;


[Serializable]
public class RewardCollection
{
    [JsonIgnore]
    public RewardSO rewardType;
    public int quantity;
    public Rarity rarity;

    [Serializable]
    public class FixedRewardArray
    {
        public RewardCollection[] array;
    }

    /// <summary>
    /// Private and without SerializeField, so neither Unity nor default Json.NET serialization
    /// keeps it. Once it is set, ApplyReward does nothing and CanApplyReward returns null.
    /// </summary>
    private bool alreadyClaimed = false;

    public RewardCollection()
    {

    }

    public RewardCollection(RewardSO _rewardSo)
    {
        rewardType = _rewardSo;
    }

    public void ApplyReward(string _context)
    {
        if (alreadyClaimed == false)
        {
            rewardType.ApplyReward(this, _context);
            alreadyClaimed = true;
        }
    }

    public string CanApplyReward(bool _force = false)
    {
        if (alreadyClaimed) { return null; }
        return rewardType.CanApplyReward(this, _force);
    }

    public void MergeReward(RewardCollection _reward)
    {
        if (_reward.rewardType != rewardType) { return; } //This should never happen anyway

        quantity += _reward.quantity;
        // Quantities add up and rarity keeps whichever enum value is greater; for example, R2
        // merged into R4 stays R4.
        rarity = (_reward.rarity <= rarity) ? rarity : _reward.rarity;
    }

    public RewardCollection LoadAndIni(Type _type, string _path)
    {
        if (_type == typeof(EquipableReward))
        {
            EquipableItemPrefab prefab = Resources.Load<EquipableItemPrefab>(_path);
            EquipableReward eqr = ScriptableObject.CreateInstance<EquipableReward>();
            eqr.itemPrefab = prefab;
            rewardType = eqr;
        }
        else if (_type == typeof(ConsumableReward))
        {
            ConsumableItemPrefab prefab = Resources.Load<ConsumableItemPrefab>(_path);
            ConsumableReward cnr = ScriptableObject.CreateInstance<ConsumableReward>();
            cnr.itemPrefab = prefab;
            rewardType = cnr;
        }
        else
        {
            rewardType = Resources.Load<RewardSO>(_path);
        }
        return this;
    }

    public bool IsAlreadyClaimed()
    {
        return alreadyClaimed;
    }

    public override string ToString()
    {
        return string.Format("[Reward] Type:{0} Quantity:{1} Rarity:{2} Claimed:{3}", rewardType.name, quantity, rarity, alreadyClaimed);
    }
}
