using System;
using UnityEngine;

public class OfferColumn : MonoBehaviour
{
    public event Action OnOfferPurchase;

    public void OfferPurchased()
    {
        if (OnOfferPurchase != null)
        {
            OnOfferPurchase();
        }
    }
}
