/*
 * Serializable online message with identity, seen and action flags, delivery options, localized
 * title and description keys, body, recipients by players, group or custom query, type, chest
 * model, delivery time and expiry time.
 */
using System;

[Serializable]
public class OnlineMessage
{
    public string id;
    public bool actionPerformed;
    public bool seen;
    public bool isScheduled;
    public bool hasToPushNotifications;
    public bool hasToShowAutomatically;
    public string titleKey;
    public string descriptionKey;
    public string body;
    public string targetPlayerIds;
    public string targetGroupId;
    public string customTargetQuery;
    public string source;
    public OnlineMessageType messageType;
    public OnlineMessageTarget messageTarget;
    public string chestModelPath;
    public DateTime dateOfExpiry;
    public DateTime deliveryDate;
}
