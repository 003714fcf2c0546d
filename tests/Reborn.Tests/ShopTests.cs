/*
 * Drives the in-game shop from button to delivery. The constructor sets product prices on
 * StandInStore and boots the game with event tracking, resources, city and map HUDs. It then
 * builds the shop window and message popup and registers five shop items with a merchant reward
 * generator. Each fact buys through an item button or BravoShopItem.Buy and checks purchases, hard
 * coins, pending rewards and which window ends up showing them in GameFSM.gameData. Whether the
 * store pays is set per fact with StandInStore.PayNextPurchases; the first buy fact shows that a
 * click without it fails.
 */
using System;
using System.IO;
using System.Reflection;
using DeltaDNA;
using GameSparks.Core;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    readonly GameFSM game;
    readonly FENLAREXShopManager shop;
    readonly FENLAREXShopMessagePopup popup;
    readonly GladiatorShopWindows shopWindow;
    readonly BravoShopItem coins, unpriced, starter, offer, vip;

    public ShopTests()
    {
        // Prices are keyed by product id. hardCoinPack2 gets none, which its button shows as three
        // dashes.
        StandInStore.Prices["hardCoinPack1"] = "1,99 €";
        StandInStore.Prices["starterPack"] = "4,99 €";
        StandInStore.Prices["offerPack"] = "2,99 €";
        StandInStore.Prices["vipSubscription"] = "9,99 €";
        game = Boot(true, typeof(EventTracker), typeof(FENLAREXResourcesManager), typeof(CityManager), typeof(CityHud), typeof(MapHud));
        FENLAREXResourcesManager.Instance.Initialize(GameFSM.gameData);
        CityHud.Instance.pendingGiftsRewardsWindow = Make<PendingGiftsRewardsWindow>();
        CityHud.Instance.gladiatorPresentationWindow = Make<GladiatorPresentationWindow>();
        MapHud.Instance.worldMapRewardsWindow = Make<WorldMapRewardsWindow>();
        // The info window is what the subscription button opens, and the subscribe button is what
        // then completes the subscription.
        shopWindow = Make<GladiatorShopWindows>(w => { w.subscriptionInfoWindow = new GameObject("Info"); w.subscribeButton = MakeButton(); });
        popup = Make<FENLAREXShopMessagePopup>(p => { p.messageText = p.gameObject.AddComponent<Text>(); p.messageTr = new GameObject("Msg").transform; });
        popup.gameObject.SetActive(false);
        coins = Item("hardCoinPack1", true);
        unpriced = Item("hardCoinPack2", true);
        starter = Item("starterPack", false);
        offer = Item("offerPack", true);
        offer.isOffer = true;
        vip = Item("vipSubscription", false);
        vip.isSubcription = true;
        shop = Make<FENLAREXShopManager>(s =>
        {
            s.shopItems = new[] { coins, unpriced, starter, offer, vip };
            s.messagePopup = popup;
            // rewardGenerator is a non-public field of ShopManager, so it is set through Set.
            Set(s, typeof(ShopManager), "rewardGenerator", s.gameObject.AddComponent<MerchantRewardGenerator>());
        });
    }

    /// <summary>
    /// Sets a non-public instance field declared on _type. GetField returns null for an unknown
    /// name, so a renamed field fails here with a null reference.
    /// </summary>
    static void Set(object _target, Type _type, string _field, object _value)
    {
        _type.GetField(_field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(_target, _value);
    }

    static BravoShopItem Item(string _id, bool _consumable)
    {
        // The same id serves as the Android product id and the in-game name.
        return Make<BravoShopItem>(i => { i.premiumAndroidProductId = _id; i.inGameItemName = _id; i.consumable = _consumable; });
    }

    /// <summary>
    /// Wires the buy click to Buy, makes this button the window's only item button and opens the
    /// window, so each call replaces the button shown before.
    /// </summary>
    BravoShopItemButton ItemButton(BravoShopItem _item, bool _disabledIfBuyed = false)
    {
        BravoShopItemButton button = Make<BravoShopItemButton>(b =>
        {
            b.shopItem = _item;
            b.disabledIfBuyed = _disabledIfBuyed;
            b.buyButton = MakeButton(b.transform);
            b.priceText = NewText();
            b.nameText = NewText();
            b.rewardText = NewText();
            Set(b, typeof(BravoShopItemButton), "offerSp", new GameObject("Badge").AddComponent<Image>());
        });
        button.buyButton.Button.onClick.AddListener(button.Buy);
        shopWindow.itemButtons = new[] { button };
        shopWindow.Open();
        return button;
    }

    /// <summary>
    /// Reads the private offer badge image and reports whether its object is active.
    /// </summary>
    static bool Badge(BravoShopItemButton _button)
    {
        return ((Image)typeof(BravoShopItemButton).GetField("offerSp", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_button)).gameObject.activeSelf;
    }

    /// <summary>
    /// Returns 0 when HARD_COIN is absent, since TryGetValue leaves the out value at its default.
    /// </summary>
    static int HardCoins()
    {
        int amount;
        GameFSM.gameData.resources.TryGetValue("HARD_COIN", out amount);
        return amount;
    }

    [Fact]
    public void ItemButton_ShowsPriceNameCoinsAndBadgeAndTheSubscriptionOpensItsInfo()
    {
        BravoShopItemButton button = ItemButton(coins);
        Assert.Equal("1,99 €", button.priceText.text);
        Assert.Equal("Pouch of Coins", button.nameText.text);
        // 1200 is the coin amount of this pack, the same amount each paid buy adds in the next
        // fact.
        Assert.Equal("1200", button.rewardText.text);
        Assert.False(Badge(button));
        Assert.Equal("---", ItemButton(unpriced).priceText.text);
        Assert.True(Badge(ItemButton(offer)));

        BravoShopItemButton subscription = ItemButton(vip);
        // A subscription gets a per-month suffix and no reward text. Clicking it opens the info
        // window and records no purchase.
        Assert.Equal("9,99 € / month", subscription.priceText.text);
        Assert.Equal("", subscription.rewardText.text);
        Click(subscription.buyButton);
        Assert.True(shopWindow.subscriptionInfoWindow.activeSelf);
        Assert.Empty(GameFSM.gameData.purchases);
        // ChangeItem(null) with disabledSubscriptionsInAndroid set has to finish without throwing;
        // nothing is asserted after it.
        subscription.disabledSubscriptionsInAndroid = true;
        subscription.ChangeItem(null);
    }

    [Fact]
    public void Buy_UnpaidDeliversNothingAndPaidCoinsArriveAsTheGameStateAllows()
    {
        // Unpaid: a productViewed event is recorded, the popup shows the failure text, and nothing
        // is delivered or stored.
        Click(ItemButton(coins).buyButton);
        Assert.Contains(DDNA.Instance.RecordedEvents, e => e.Name == "productViewed");
        Assert.Equal("The purchase could not be completed.", popup.messageText.text);
        Assert.True(popup.gameObject.activeSelf);
        Assert.Empty(GameFSM.gameData.purchases);
        Assert.Empty(GameFSM.gameData.pendingRewards);
        Assert.Equal(0, HardCoins());

        StandInStore.PayNextPurchases = true;
        // In the city minigame state the coins are added at once, and again while the gladiator
        // presentation window is open: 1200 each, 2400 in total.
        CityManager.Instance.Fsm.ChangeState(CityManager.Instance.minigameState);
        coins.Buy();
        Assert.Equal(1200, HardCoins());
        CityManager.Instance.Fsm.ChangeState(new FSM.FSMState("Idle"));
        CityHud.Instance.gladiatorPresentationWindow.Open();
        coins.Buy();
        Assert.Equal(2400, HardCoins());
        CityHud.Instance.gladiatorPresentationWindow.Close();

        // Otherwise the purchase becomes a gift registry in pendingRewards, shown in the city's
        // pending gifts window. The coins arrive only when that window closes, giving 3600, and
        // the save then holds an empty pendingRewards list.
        coins.Buy();
        RewardsRegistry gift = Assert.Single(GameFSM.gameData.pendingRewards);
        Assert.True(gift.isAGift);
        Assert.Equal("Thank you for your purchase!", gift.msg);
        Assert.Equal(1200, Assert.Single(gift.rewards).quantity);
        Assert.Same(gift, CityHud.Instance.pendingGiftsRewardsWindow.Registry);
        Assert.True(CityHud.Instance.pendingGiftsRewardsWindow.IsOpened);
        CityHud.Instance.pendingGiftsRewardsWindow.Close();
        Assert.Equal(3600, HardCoins());
        Assert.Empty(GameFSM.gameData.pendingRewards);
        Assert.Contains("\"pendingRewards\":[]", File.ReadAllText(Path.Combine(Application.persistentDataPath, "savegame.json")));

        // On the world map the registry goes to the map rewards window instead. In clan wars the
        // coins are added at once. Five paid buys give 6000 coins and a purchase count of 5.
        game.fsm.ChangeState(game.worldMapState);
        coins.Buy();
        Assert.Same(GameFSM.gameData.pendingRewards[0], MapHud.Instance.worldMapRewardsWindow.Registry);
        Assert.True(MapHud.Instance.worldMapRewardsWindow.IsOpened);
        MapHud.Instance.worldMapRewardsWindow.Close();
        Assert.Equal(4800, HardCoins());

        game.fsm.ChangeState(game.clanWarsState);
        coins.Buy();
        Assert.Equal(6000, HardCoins());
        Assert.Equal(5, GameFSM.gameData.purchases["hardCoinPack1"]);
        Assert.True(GameFSM.gameData.IsAPayingUser());
        Assert.Contains(GS.Requests, r => r.GetString("eventKey") == "UploadSaveGame");
        // A save upload request was sent, and a consumable pack never reports itself as purchased.
        Assert.False(coins.IsPurchased());
    }

    [Fact]
    public void Buy_NonConsumableIsOwnedOnceOfferIsRegisteredAndSubscriptionTakesOnlyALaterExpiry()
    {
        StandInStore.PayNextPurchases = true;
        // The starter pack is non-consumable. After one purchase the button with disabledIfBuyed
        // hides, and a second Buy keeps the count at 1.
        BravoShopItemButton button = ItemButton(starter, true);
        Click(button.buyButton);
        Assert.True(starter.IsPurchased());
        Assert.False(button.gameObject.activeSelf);
        starter.Buy();
        Assert.Equal(1, GameFSM.gameData.purchases["starterPack"]);

        // The offer pack is recorded as a purchase but adds no hard coins.
        offer.Buy();
        Assert.Equal(1, GameFSM.gameData.purchases["offerPack"]);
        Assert.Equal(0, HardCoins());

        // Subscribing takes the item click plus the subscribe click. A later Buy when the stored
        // expiry is already a year away leaves that expiry and the count of 1 unchanged.
        Click(ItemButton(vip).buyButton);
        Click(shopWindow.subscribeButton);
        Assert.True(GameFSM.gameData.GetImVIP());
        Assert.Equal(1, GameFSM.gameData.purchases["vipSubscription"]);
        DateTime later = DateTime.UtcNow.AddYears(1);
        GameFSM.gameData.subscriptionExpirationDate = later;
        vip.Buy();
        Assert.Equal(later, GameFSM.gameData.subscriptionExpirationDate);
        Assert.Equal(1, GameFSM.gameData.purchases["vipSubscription"]);
    }

    [Fact]
    public void Restore_ButtonOnceShownAsksTheStoreToRestore()
    {
        // The restore button starts inactive, and a click while inactive restores nothing into the
        // fresh GameData. Once active, a click brings back the VIP subscription and its purchase
        // count.
        BravoShopRestoreButton restore = Make<BravoShopRestoreButton>(r => r.restoreButton = MakeButton());
        Assert.False(restore.gameObject.activeSelf);
        StandInStore.PayNextPurchases = true;
        vip.Buy();
        GameFSM.gameData = new GameData();
        Click(restore.restoreButton);
        Assert.False(GameFSM.gameData.GetImVIP());

        restore.gameObject.SetActive(true);
        Click(restore.restoreButton);
        Assert.True(GameFSM.gameData.GetImVIP());
        Assert.Equal(1, GameFSM.gameData.purchases["vipSubscription"]);
    }

    [Fact]
    public void MessagePopup_SlidesInWithTheMessageAndOutAfterTheDelay()
    {
        // Opening sets the text and places the message at x -2000; after 0.6 s it has slid to 0.
        popup.Open("PURCHASE_THANKS_MESSAGE");
        Assert.Equal("Thank you for your purchase!", popup.messageText.text);
        Assert.Equal(-2000f, popup.messageTr.localPosition.x);
        Engine.Run(0.6f);
        Assert.Equal(0f, popup.messageTr.localPosition.x);
        // With a 1 s delay the popup is still up at 0.9 s and gone by 1.6 s, leaving the message
        // at x 2000.
        popup.Close(null, 1f);
        Engine.Run(0.9f);
        Assert.True(popup.gameObject.activeSelf);
        Engine.Run(0.7f);
        Assert.False(popup.gameObject.activeSelf);
        Assert.Equal(2000f, popup.messageTr.localPosition.x);

        // Closing with a message first shows that text, slides it back to 0 within 1.4 s, then
        // hides the popup 0.7 s later.
        popup.Close("PURCHASE_FAILED_MESSAGE", 1f);
        Assert.True(popup.gameObject.activeSelf);
        Assert.Equal("The purchase could not be completed.", popup.messageText.text);
        Engine.Run(1.4f);
        Assert.Equal(0f, popup.messageTr.localPosition.x);
        Engine.Run(0.7f);
        Assert.False(popup.gameObject.activeSelf);
    }
}
