/*
 * One loot entry: a reward prefab and the lowest metalevel at which RandomReward offers it.
 */
using System;

[Serializable]
public class GenericLootInfo
{
    public RewardCollectionMonobehavior item;
    public int metalevel;
}
