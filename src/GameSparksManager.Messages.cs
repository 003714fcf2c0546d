/*
 * Asks the server for player messages by sending a GetPlayerMessages log event. A reply object
 * made for each call carries the caller's callback, and its OnResponse handles the answer.
 */
using System;
using System.Collections.Generic;
using GameSparks.Api.Requests;
using UnityEngine;

public partial class GameSparksManager : MonoBehaviour
{
    private sealed partial class PlayerMessagesReply<T> where T : class
    {
        internal Action<List<T>, bool> callback;
    }

    public static void GetPlayerMessages<T>(Action<List<T>, bool> _callback) where T : class
    {
        new LogEventRequest().SetEventKey("GetPlayerMessages").Send(new PlayerMessagesReply<T> { callback = _callback }.OnResponse);
    }
}
