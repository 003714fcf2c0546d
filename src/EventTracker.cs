using System;
using UnityEngine;

public class EventTracker : MonoBehaviour
{
    public enum ResourcesEventsTypes
    {
        Purchase,
        Reward
    }

    public static EventTracker Instance { get; private set; }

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

    public void ProductViewed(BravoShopItem _item)
    {
        throw new NotImplementedException();
    }

    public void AddResource(ResourceTypes _type, int _amount, ResourcesEventsTypes _eventType, string _context)
    {
        throw new NotImplementedException();
    }

    public void purchaseVerification(string _verificationMsg)
    {
        throw new NotImplementedException();
    }

    public void UIInteraction(string _screen, string _element, string _action)
    {
        throw new NotImplementedException();
    }
}
