/*
 * Singleton holding two event sources, a local list and a cached server array. The getters return
 * the stored collections themselves, so changes made by callers change the controller's data.
 */
using System.Collections.Generic;
using UnityEngine;

public class MultiplayerEventsController : MonoBehaviour
{
    public static MultiplayerEventsController Instance { get; private set; }

    public List<MultiplayerEvent> localEvents = new List<MultiplayerEvent>();
    public MultiplayerEvent[] cachedServerEvents;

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

    public List<MultiplayerEvent> GetAllLocalEvents()
    {
        return localEvents;
    }

    public MultiplayerEvent[] GetCachedEventsFromServer()
    {
        return cachedServerEvents;
    }
}
