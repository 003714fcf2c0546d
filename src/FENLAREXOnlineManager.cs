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
                GameFSM.userSaveGame.user.userId = _response.UserId;
                long? serverTime = _response.ScriptData == null ? null : _response.ScriptData.GetLong("serverTime");
                if (serverTime.HasValue && TimeManager.Instance != null)
                {
                    TimeManager.Instance.SetServerTime(DateTimeOffset.FromUnixTimeMilliseconds(serverTime.Value).UtcDateTime);
                }
            }
            _callback(!_response.HasErrors);
        });
    }

    public void FindClanById(string _clanId, Action<List<Clan>, bool> _callback)
    {
        throw new NotImplementedException();
    }

    public void AddRecievedOrbsCallback(Action<OrbDonation> _callback)
    {
        throw new NotImplementedException();
    }

    public void ConsumeMessage(string _messageId, Action<bool> _callback)
    {
        throw new NotImplementedException();
    }

    public void ConsumeMessage(long _timestamp, string _messageType, Action<bool> _callback)
    {
        throw new NotImplementedException();
    }

    public void SendOnlineMessage(OnlineMessage _message, Action<LogEventResponse> _callback)
    {
        throw new NotImplementedException();
    }

    public void InitializePushNotifications(string _token)
    {
        throw new NotImplementedException();
    }

    public void GetEventOffer(OnlineOfferDefinition.TierCategory _tier, Action<LogEventResponse, OnlineOfferDefinition> _callback)
    {
        throw new NotImplementedException();
    }

    public void GetCollection<T>(string _collectionName, Action<LogEventResponse, List<T>> _callback)
    {
        throw new NotImplementedException();
    }
}
