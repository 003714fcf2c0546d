/*
 * Singleton that wraps GameSparks requests; every call except Initialize sends a LogEventRequest
 * with an event key and attributes, and most pass the result to a caller callback, often after
 * deserializing ScriptData through FENLAREXSerializator. Initialize logs in by device, stores the
 * user id and server time, and fetches orb donations for listeners added through
 * AddRecievedOrbsCallback.
 */
using System;
using System.Collections.Generic;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using Reborn.Core;
using UnityEngine;

public class FENLAREXOnlineManager : MonoBehaviour
{
    public static FENLAREXOnlineManager Instance { get; private set; }
    public static bool PerformingMaintenance { get; set; }

    /// <summary>
    /// Private, so listeners can only be added through AddRecievedOrbsCallback; adding the same
    /// callback twice makes it run twice for each donation.
    /// </summary>
    private event Action<OrbDonation> OnOrbsRecieved;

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

    public void Initialize(Action<bool> _callback)
    {
        new DeviceAuthenticationRequest().Send((AuthenticationResponse _response) =>
        {
            if (!_response.HasErrors)
            {
                // Only a successful login stores the user id, sets the server time and asks for
                // orb donation messages.
                GameFSM.userSaveGame.user.userId = _response.UserId;
                // serverTime is read as milliseconds since the Unix epoch and converted to UTC;
                // missing ScriptData, a missing value or a missing TimeManager leaves the clock
                // unchanged.
                long? serverTime = _response.ScriptData == null ? null : _response.ScriptData.GetLong("serverTime");
                if (serverTime.HasValue && TimeManager.Instance != null)
                {
                    TimeManager.Instance.SetServerTime(DateTimeOffset.FromUnixTimeMilliseconds(serverTime.Value).UtcDateTime);
                }
                GameSparksManager.GetPlayerMessages<OrbDonation>(OnOrbDonationsRead);
            }
            // The callback runs on both outcomes and receives true only for a response without
            // errors.
            _callback(!_response.HasErrors);
        });
    }

    public void FindClanById(string _clanId, Action<List<Clan>, bool> _callback)
    {
        new LogEventRequest().SetEventKey("FindClanById").SetEventAttribute("teamId", _clanId).Send((LogEventResponse _response) =>
        {
            // ReadList never returns null, and success is reported as a separate flag.
            _callback(ReadList<Clan>(_response, "clans"), !_response.HasErrors);
        });
    }

    public void AddRecievedOrbsCallback(Action<OrbDonation> _callback)
    {
        OnOrbsRecieved += _callback;
    }

    /// <summary>
    /// Hands each donation to every registered listener, with one event call per donation.
    /// </summary>
    private void OnOrbDonationsRead(List<OrbDonation> _donations, bool _success)
    {
        foreach (OrbDonation donation in _donations)
        {
            if (OnOrbsRecieved != null)
            {
                OnOrbsRecieved(donation);
            }
        }
    }

    public void ConsumeMessage(string _messageId, Action<bool> _callback)
    {
        // Consumes a message by its id; the overload below does the same using a timestamp and a
        // message type.
        new LogEventRequest().SetEventKey("ConsumeMessage").SetEventAttribute("messageId", _messageId).Send(_response => _callback(!_response.HasErrors));
    }

    public void ConsumeMessage(long _timestamp, string _messageType, Action<bool> _callback)
    {
        new LogEventRequest().SetEventKey("ConsumeMessage").SetEventAttribute("timestamp", _timestamp).SetEventAttribute("messageType", _messageType).Send(_response => _callback(!_response.HasErrors));
    }

    public void SendOnlineMessage(OnlineMessage _message, Action<LogEventResponse> _callback)
    {
        // The whole message travels as a single JSON string attribute.
        new LogEventRequest().SetEventKey("SendOnlineMessage").SetEventAttribute("message", Newtonsoft.Json.JsonConvert.SerializeObject(_message)).Send(_callback);
    }

    public void InitializePushNotifications(string _token)
    {
        // Sent without a response callback, so a failure is never reported back.
        new LogEventRequest().SetEventKey("RegisterPushToken").SetEventAttribute("token", _token).Send(null);
    }

    public void GetEventOffer(OnlineOfferDefinition.TierCategory _tier, Action<LogEventResponse, OnlineOfferDefinition> _callback)
    {
        new LogEventRequest().SetEventKey("GetEventOffer").SetEventAttribute("tier", (int)_tier).Send((LogEventResponse _response) =>
        {
            // offer stays null when the response has no ScriptData or no offer entry, and the
            // callback still runs in that case.
            OnlineOfferDefinition offer = null;
            var data = _response.ScriptData?.GetGSData("offer");
            if (data != null)
            {
                offer = FENLAREXSerializator<OnlineOfferDefinition>.Deserialize(data.JSON, null);
            }
            _callback(_response, offer);
        });
    }

    public void GetCollection<T>(string _collectionName, Action<LogEventResponse, List<T>> _callback)
    {
        new LogEventRequest().SetEventKey("GetCollection").SetEventAttribute("collection", _collectionName).Send((LogEventResponse _response) =>
        {
            // The collection name serves both as the request attribute and as the ScriptData key
            // the list is read from.
            _callback(_response, ReadList<T>(_response, _collectionName));
        });
    }

    private static List<T> ReadList<T>(LogEventResponse _response, string _key)
    {
        // Always returns a list: missing ScriptData or a missing key gives an empty one, and each
        // entry's JSON is deserialized into T.
        List<T> items = new List<T>();
        var entries = _response.ScriptData?.GetGSDataList(_key);
        if (entries != null)
        {
            foreach (var entry in entries)
            {
                items.Add(FENLAREXSerializator<T>.Deserialize(entry.JSON, null));
            }
        }
        return items;
    }
}
