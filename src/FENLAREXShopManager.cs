/*
 * Applies the game-side effects of purchases. A coin pack is tracked, the shop window is closed,
 * and the coins are granted. Depending on the game state, they are either added at once or turned
 * into a pending gift reward shown in a rewards window. Every path then registers the purchase and
 * saves. Special offers only register and save. Subscriptions do so only when the expiration date
 * update succeeds.
 */
using System;
using UnityEngine;

public class FENLAREXShopManager : ShopManager
{
    const string PURCHASE_THANKS_MESSAGE = "PURCHASE_THANKS_MESSAGE";

    public override void DoInGamePurchaseActions(BravoShopItem _item, string _verificationMsg)
    {
        // The state is read once and drives both this branch and the window chosen in
        // SaveInGamePurchase.
        GameFSM.GameStates currentState = GameFSM.Instance.ActualGameState();

        // The tracked amount comes from the same table as the grant, so an unknown id tracks and
        // grants 0.
        EventTracker.Instance.AddResource(ResourceTypes.HARD_COIN, GetQuantityByID(_item.inGameItemName), EventTracker.ResourcesEventsTypes.Purchase, _item.inGameItemName);

        GladiatorShopWindows.Instance.Close();

        if (currentState == GameFSM.GameStates.City)
        {
            // During the minigame, or while the gladiator presentation window is open, the coins
            // are added directly rather than through a rewards window.
            if (CityManager.Instance.Fsm.GetCurrentState() == CityManager.Instance.minigameState || CityHud.Instance.gladiatorPresentationWindow.IsOpened)
            {
                FENLAREXResourcesManager.Instance.TryAdd(ResourceTypes.HARD_COIN, GetQuantityByID(_item.inGameItemName), null, true); //Ahora lo reciben al instante, en vez de quedarse guardados en gifts
            }
            else //Si no estamos en fight, abrimos el pendingRewardsWindow
            {
                // The offer carries only hard coins. SaveInGamePurchase turns it into a stored
                // gift reward and opens the city's pending gifts window with it.
                ShopOffer offer = new ShopOffer();

                offer.chestReward.hardCoinsContent = GetQuantityByID(_item.inGameItemName);
                SaveInGamePurchase(offer, currentState);
            }
        }
        //If we are in MapState, now it shows the result in the pending rewardsWindow
        else if(currentState == GameFSM.GameStates.WorldMap)
        {
            ShopOffer offer = new ShopOffer();

            offer.chestReward.hardCoinsContent = GetQuantityByID(_item.inGameItemName);
            SaveInGamePurchase(offer, currentState);
        }
        else
        {
            // Any state other than City or WorldMap gets the coins directly.
            FENLAREXResourcesManager.Instance.TryAdd(ResourceTypes.HARD_COIN, GetQuantityByID(_item.inGameItemName), null, true);
        }

        // This runs after the coins are granted, on every branch.
        SaveAndRegisterPurchase(_item, _verificationMsg);
    }

    public override void DoSpecialOfferPurchaseActions(BravoShopItem _item, string _verificationMsg)
    {
        SaveAndRegisterPurchase(_item, _verificationMsg);
    }

    public override void DoSuscriptionPurchaseActions(BravoShopItem _item, string _verificationMsg, DateTime _expirationDate, bool isRestored)
    {
        // Restored and new purchases make the same call, so isRestored does not change the result.
        bool correct = false;

        if (!isRestored)
        {
            correct = GameFSM.gameData.UpdateSubscriptionExpirationDate(_expirationDate);
        }
        else
        {
            correct = GameFSM.gameData.UpdateSubscriptionExpirationDate(_expirationDate);
        }

        // If the update returns false, the purchase is neither registered nor saved.
        if (correct)
        {
            SaveAndRegisterPurchase(_item, _verificationMsg);
        }
    }

    protected void SaveAndRegisterPurchase(BravoShopItem _item, string _verificationMsg)
    {
        // A null item leaves nothing registered, tracked or saved.
        if (_item != null)
        {
            GameFSM.gameData.RegisterPurchase(_item.inGameItemName);

            // The verification event is sent only for a non-empty message. The save runs for any
            // non-null item.
            if (!String.IsNullOrEmpty(_verificationMsg))
            {
                EventTracker.Instance.purchaseVerification(_verificationMsg);
            }

            SaveGameManager.Instance.SaveGameSoftWithUpload("purchase_complete");
        }
    }

    /// <summary>
    /// Maps an item name to a hard coin amount. For example, "hardCoinPack3" gives 6500, while
    /// "vipSubscription" and any unknown id give 0.
    /// </summary>
    public override int GetQuantityByID(string id)
    {
        int value = 0;

        switch (id)
        {
            case "hardCoinPack0":
                value = 500;
                break;
            case "hardCoinPack1":
                value = 1200;
                break;
            case "hardCoinPack2":
                value = 2500;
                break;
            case "hardCoinPack3":
                value = 6500;
                break;
			case "hardCoinPack4":
                value = 14000;
                break;
			case "vipSubscription":
                value = 0;
                break;
			default:
                break;
        }

        return value;
    }

    public void SaveInGamePurchase(ShopOffer _offer, GameFSM.GameStates _state)
    {
        if (_offer != null)
        {
            RewardsRegistry r = CreateReward(_offer.chestReward, "Gift_Chest");

            // Called from DoInGamePurchaseActions, only City and WorldMap reach this method, so
            // the last branch serves other callers.
            if (_state == GameFSM.GameStates.City)
            {
                CityHud.Instance.OpenPendingGiftsRewardsWindow(r);
            }
            else if(_state == GameFSM.GameStates.WorldMap)
            {
                MapHud.Instance.worldMapRewardsWindow.Open(r);
            }
            else
            {
                FENLAREXResourcesManager.Instance.TryAdd(ResourceTypes.HARD_COIN, _offer.chestReward.hardCoinsContent, null, true);
            }
        }
    }

    public RewardsRegistry CreateReward(ChestReward.ChestRewardInfo _chestReward, string _chestModelPath)
    {
        // The reward is generated at the fighters' tweaked metalevel. It is marked as a gift,
        // given the thanks message and stored in the pending rewards before it is returned.
        int avg = GameFSM.gameData.GetFightersTweakedMetalevel();

        RewardsRegistry r = rewardGenerator.GenerateReward(_chestReward, avg, _chestModelPath, false);
        r.isAGift = true;
        r.msg = RebornLocalization.Get(PURCHASE_THANKS_MESSAGE);
        r.StoreInPendingRewards();

        return r;
    }
}
