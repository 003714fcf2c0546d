/*
 * Scene singleton that gives access to the city windows and opens the pending gifts rewards window
 * for a given registry.
 */
using System;
using UnityEngine;

public class CityHud : MonoBehaviour
{
    public static CityHud Instance { get; private set; }

    public ClanWindow clanWindow;
    public GladiatorPresentationWindow gladiatorPresentationWindow;
    public MerchantWindow merchantWindow;
    public YesNoWindow yesNoWindow;
    public PendingGiftsRewardsWindow pendingGiftsRewardsWindow;

    /// <summary>
    /// The last instance to wake becomes Instance; OnDestroy clears the reference only while it
    /// still points here, so destroying an older copy leaves a newer one in place.
    /// </summary>
    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void OpenPendingGiftsRewardsWindow(RewardsRegistry _registry)
    {
        pendingGiftsRewardsWindow.Open(_registry);
    }
}
