/*
 * Keeps one end time per booster type on the game clock and raises OnBoosterActive whenever a
 * booster is activated.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BoosterManager : MonoBehaviour
{
    public static event Action<BoosterType> OnBoosterActive;

    public static BoosterManager Instance { get; private set; }

    Dictionary<BoosterType, float> endTimes = new Dictionary<BoosterType, float>();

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

    public bool IsActive(BoosterType _type)
    {
        float endTime;
        // A type that was never activated has no entry and counts as inactive, and a booster also
        // counts as inactive once Time.time reaches its stored end.
        return endTimes.TryGetValue(_type, out endTime) && endTime > Time.time;
    }

    public void Activate(ConsumableBoosterDefinition _booster)
    {
        // The end time is overwritten, not extended: a duration of 30 at time 100 ends at 130, and
        // reactivating at 120 moves the end to 150.
        endTimes[_booster.type] = Time.time + _booster.duration;
        if (OnBoosterActive != null)
        {
            OnBoosterActive(_booster.type);
        }
    }
}
