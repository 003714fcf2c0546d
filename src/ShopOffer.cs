/*
 * Serializable offer record holding the expiry time, in-app purchase id and chest reward contents.
 */
using GameSparks.Core;
using Reborn.Core;
using System;
using UnityEngine;

[Serializable]
public class ShopOffer
{
    public DateTime expiredDate;
    public string inAppId;
    public ChestReward.ChestRewardInfo chestReward = new ChestReward.ChestRewardInfo();
}
