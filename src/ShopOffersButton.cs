/*
 * Shows the merchant-offer button while game data reports an offer. Start subscribes to offer
 * purchases and checks once. An available offer binds the click to open the merchant window and
 * runs SetTimer once a second. SetTimer counts down to offerExpireDate by server time, and when
 * that time passes it hides the button and stops the repeat.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Reborn.Core;
using Reborn.TaskManaging;
using UnityEngine;
using UnityEngine.UI;

public class ShopOffersButton : MonoBehaviour
{
	public RebornButton button;
	public Text timer;

	#region Inspector
	public List<GameObject> gameObjetsToDeactivateDurinTutorials = new List<GameObject>();
	#endregion Inspector

	public void Start()
	{
        CityHud.Instance.merchantWindow.offerColumn.OnOfferPurchase += CheckOfferStatus;
        CheckOfferStatus();
	}

	public void OpenMerchantWindow(GameObject _source)
	{
        CityHud.Instance.merchantWindow.Open();
	}

	public void SetTimer()
	{
        // Listed objects are hidden while a tutorial is active and shown otherwise, and this is
        // rechecked on every tick.
        if (GameFSM.Instance.IsTutorialActive())
            ToggleButton(false);
        else
            ToggleButton(true);

        TimeSpan dateDuration = GameFSM.gameData.offerExpireDate - TimeManager.Instance.GetServerTime();

		if (dateDuration.TotalSeconds < 0)
		{
			gameObject.SetActive(false);
			GameFSM.gameData.CheckOffers(TimeManager.Instance.GetServerTime());
			CancelInvoke("SetTimer");
		}
		else
			timer.text = Task<ResourceTypes>.GetFormatedDate((float)dateDuration.TotalSeconds);
	}

	public void CheckOfferStatus()
	{
		if (GameFSM.gameData.offerAvailable)
		{
			gameObject.SetActive(true);
			// Removing the handler before adding it keeps exactly one, even when purchases trigger
			// this check again.
			button.OnClickEvent -= OpenMerchantWindow;
			button.OnClickEvent += OpenMerchantWindow;
			InvokeRepeating("SetTimer", 0, 1);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	public void OnDestroy()
	{
		button.OnClickEvent -= OpenMerchantWindow;
        if (CityHud.Instance != null)
            CityHud.Instance.merchantWindow.offerColumn.OnOfferPurchase -= CheckOfferStatus;
	}

    public void ToggleButton(bool _toggle) 
    {
        for (int i = 0; i < gameObjetsToDeactivateDurinTutorials.Count; i++)
        {
            gameObjetsToDeactivateDurinTutorials[i].SetActive(_toggle);
        }
    }
}
