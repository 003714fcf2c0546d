/*
 * Base asset for a predefined message: shared keys, flags, type and target, while each subclass
 * writes its own body through GenerateJson.
 */
using UnityEngine;

public abstract class OnlineMessagesSO : ScriptableObject
{
	public string titleKey;
	public string messageKey;
	public string sourceKey;
	public bool hasToPushNotifications;
	public bool hasToShowAuto;
	public OnlineMessageType messageType;
	public OnlineMessageTarget messageTarget;

	public abstract string GenerateJson();
}
