/*
 * While enabled, listens for successful shop purchases. When an offer item is bought, it records
 * the purchase with the current offer and game state, marks the offer unavailable and raises
 * OnOfferPurchase.
 */
using System;
using UnityEngine;

public class OfferColumn : MonoBehaviour
{
    public event Action OnOfferPurchase;

    void OnEnable()
    {
        ShopManager.Instance.OnGHPurchaseSuccesfull += ShopManager_OnGHPurchaseSuccesfull;
    }

    void OnDisable()
    {
        // Disabling can happen during teardown after ShopManager.Instance has been cleared, hence
        // the null check.
        if (ShopManager.Instance != null)
        {
            ShopManager.Instance.OnGHPurchaseSuccesfull -= ShopManager_OnGHPurchaseSuccesfull;
        }
    }

    private void ShopManager_OnGHPurchaseSuccesfull(BravoShopItem _item, bool _isValid, string _receipt, string _signature, string _transactionId)
    {
        if (_item.isOffer)
        {
            ((FENLAREXShopManager)ShopManager.Instance).SaveInGamePurchase(GameFSM.gameData.currentOffer, GameFSM.Instance.ActualGameState());
            GameFSM.gameData.offerAvailable = false;
            if (OnOfferPurchase != null)
            {
                OnOfferPurchase();
            }
        }
    }
}
