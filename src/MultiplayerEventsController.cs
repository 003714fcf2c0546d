using System;
using System.Collections.Generic;
using UnityEngine;

public class MultiplayerEventsController : MonoBehaviour
{
    public static MultiplayerEventsController Instance { get; private set; }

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
        throw new NotImplementedException();
    }

    public MultiplayerEvent[] GetCachedEventsFromServer()
    {
        throw new NotImplementedException();
    }
}
