/*
 * Singleton that turns game actions into DDNA analytics events, each sent under a fixed event name
 * with a parameter dictionary.
 */
using System.Collections.Generic;
using DeltaDNA;
using UnityEngine;

public class EventTracker : MonoBehaviour
{
    /// <summary>
    /// Tells whether a resource change came from a purchase or from a reward.
    /// </summary>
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
        DDNA.Instance.RecordEvent("productViewed", new Dictionary<string, object> { { "productName", _item.inGameItemName } });
    }

    /// <summary>
    /// Enum values are sent as their names, so ResourcesEventsTypes.Reward becomes the string
    /// Reward.
    /// </summary>
    public void AddResource(ResourceTypes _type, int _amount, ResourcesEventsTypes _eventType, string _context)
    {
        DDNA.Instance.RecordEvent("addResource", new Dictionary<string, object> { { "resourceType", _type.ToString() }, { "amount", _amount }, { "eventType", _eventType.ToString() }, { "context", _context } });
    }

    public void purchaseVerification(string _verificationMsg)
    {
        DDNA.Instance.RecordEvent("purchaseVerification", new Dictionary<string, object> { { "verificationMsg", _verificationMsg } });
    }

    public void UIInteraction(string _screen, string _element, string _action)
    {
        // The screen, element and action are sent as the UIName, UILocation and UIAction
        // parameters.
        DDNA.Instance.RecordEvent("uiInteraction", new Dictionary<string, object> { { "UIName", _screen }, { "UILocation", _element }, { "UIAction", _action } });
    }
}
