using System;
using UnityEngine;

public class RandomReward
{
    public int rolls;
    public GameObject table;

    public RewardCollectionMonobehavior GetReward(int _metalevel, RandomItemOptions _options)
    {
        throw new NotImplementedException();
    }
}
