/*
 * Free-form message composer in which every field of the OnlineMessage is typed or picked by hand.
 * Start fills the type and target dropdowns from the enum value names, which are kept in two
 * string lists whose positions match the dropdown indices. It also wires the listeners, hides the
 * target-specific fields and writes default dates. The send listener parses the dates by splitting
 * on space, '/' and ':', then clamps and checks them. It converts the dropdown picks back to enums
 * through those lists and passes the message to the online manager.
 */
using GameSparks.Api.Responses;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class OnlineMessagingMenu : MonoBehaviour
{
	public Toggle isScheduledToggle;
	public Toggle hasToPushNotificationsToggle;
	public Toggle hasToShowAutomaticallyToggle;
	public InputField deliveryDate;
	public InputField dateOfExpiry;
	public InputField titleKey;
	public InputField descriptionKey;
	public InputField jsonBody;
	public InputField magicWordText;
	public InputField playerIds;
	public InputField customTargetQuery;
	public InputField groupId;
	public Dropdown messageTypeDropdown;
	public Dropdown messageTargetDropdown;
	public Button sendMessageButton;

	/// <summary>
	/// Filled in Start in enum declaration order. Send parses entry [dropdown.value] back to the
	/// enum, so these lists and the dropdown options must stay in step.
	/// </summary>
	public List<string> msgTypesStringList = new List<string>();
	public List<string> targetTypesStringList = new List<string>();

	// Use this for initialization
	void Start ()
	{
		this.sendMessageButton.onClick.AddListener(this.SendMessageButtonListener);

        this.messageTypeDropdown.ClearOptions();
		List<OnlineMessageType> listOfMessageType = Enum.GetValues(typeof(OnlineMessageType)).Cast<OnlineMessageType>().ToList();
		foreach(OnlineMessageType type in listOfMessageType)
		{
			msgTypesStringList.Add(type.ToString());
		}
		messageTypeDropdown.AddOptions(msgTypesStringList);


		this.messageTargetDropdown.ClearOptions();
		List<OnlineMessageTarget> listOfMessageTarget = Enum.GetValues(typeof(OnlineMessageTarget)).Cast<OnlineMessageTarget>().ToList();
		foreach (OnlineMessageTarget target in listOfMessageTarget)
		{
			targetTypesStringList.Add(target.ToString());
		}
		messageTargetDropdown.AddOptions(targetTypesStringList);
		this.messageTargetDropdown.onValueChanged.AddListener(this.ChangeTargetListener);

		this.isScheduledToggle.onValueChanged.AddListener(this.ChangeScheduledListener);

		this.playerIds.gameObject.SetActive(false);
		this.groupId.gameObject.SetActive(false);
		this.customTargetQuery.gameObject.SetActive(false);

		// Defaults: not scheduled, push notifications on, automatic display off.
		this.isScheduledToggle.isOn = false;
		this.hasToPushNotificationsToggle.isOn = true;
		this.hasToShowAutomaticallyToggle.isOn = false;

		RefreshDates();
	}

	/// <summary>
	/// Writes now and now plus seven days at the same time of day, unpadded, as "day/month/year
	/// hour:minute:second", the shape the send listener splits apart.
	/// </summary>
	private void RefreshDates()
    {
		DateTime deliveryDateTime = DateTime.Now;
		DateTime dateOfExpiryTime = deliveryDateTime.AddDays(7);
		deliveryDate.text = deliveryDateTime.Day + "/" + deliveryDateTime.Month + "/" + deliveryDateTime.Year + " " + deliveryDateTime.Hour + ":" + deliveryDateTime.Minute + ":" + deliveryDateTime.Second;
		dateOfExpiry.text = dateOfExpiryTime.Day + "/" + dateOfExpiryTime.Month + "/" + dateOfExpiryTime.Year + " " + deliveryDateTime.Hour + ":" + deliveryDateTime.Minute + ":" + deliveryDateTime.Second;
	}

	private void ChangeScheduledListener(bool scheduled)
    {
		if (!scheduled)
		{
			deliveryDate.DeactivateInputField();
		}
		else
		{
			deliveryDate.ActivateInputField();
		}
		// Only the input component is disabled, so the field stays visible while not scheduled.
		deliveryDate.enabled = scheduled;
	}

	/// <summary>
	/// Indices follow the declaration order of OnlineMessageTarget; anything other than broadcast,
	/// group or custom shows the player id field.
	/// </summary>
	private void ChangeTargetListener(int value)
    {
		// The magic word field is editable only for broadcast and custom targets.
		if (value == (int)OnlineMessageTarget.TARGET_BROADCAST)
		{
			playerIds.gameObject.SetActive(false);
			groupId.gameObject.SetActive(false);
			customTargetQuery.gameObject.SetActive(false);
			magicWordText.interactable = true;
		}
		else if(value == (int)OnlineMessageTarget.TARGET_GROUP)
        {
			playerIds.gameObject.SetActive(false);
			groupId.gameObject.SetActive(true);
			customTargetQuery.gameObject.SetActive(false);
			magicWordText.interactable = false;

		}
		else if(value == (int)OnlineMessageTarget.TARGET_CUSTOM)
		{
			playerIds.gameObject.SetActive(false);
			groupId.gameObject.SetActive(false);
			customTargetQuery.gameObject.SetActive(true);
			magicWordText.interactable = true;
		}
		else
        {
			playerIds.gameObject.SetActive(true);
			groupId.gameObject.SetActive(false);
			customTargetQuery.gameObject.SetActive(false);
			magicWordText.interactable = false;
		}
	}

	private void SendMessageButtonListener()
    {
		OnlineMessage message = new OnlineMessage();
		message.isScheduled = isScheduledToggle.isOn;
		message.hasToPushNotifications = hasToPushNotificationsToggle.isOn;
		message.hasToShowAutomatically = hasToShowAutomaticallyToggle.isOn;
		// Text without a space, or with fewer than three date or time parts, makes the indexing
		// below throw before anything is sent.
		string[] deliveryDateTime = deliveryDate.text.Split(' ');
		string[] expiryDateTime = dateOfExpiry.text.Split(' ');
		string[] deliveryTime = deliveryDateTime[1].Split(':');
		string[] expiryTime = expiryDateTime[1].Split(':');
		string[] deliveryDay = deliveryDateTime[0].Split('/');
		// The DateTime constructor takes year, month, day, so the split parts are read in reverse:
		// "7/3/yyyy 14:5:9" gives day 7, month 3, 14:05:09 local. It is then converted to UTC for
		// the comparisons with UtcNow.
		message.deliveryDate = new DateTime(int.Parse(deliveryDay[2]), int.Parse(deliveryDay[1]), int.Parse(deliveryDay[0]), int.Parse(deliveryTime[0]), int.Parse(deliveryTime[1]), int.Parse(deliveryTime[2]), DateTimeKind.Local).ToUniversalTime();
		string[] expiryDay = expiryDateTime[0].Split('/');
		message.dateOfExpiry = new DateTime(int.Parse(expiryDay[2]), int.Parse(expiryDay[1]), int.Parse(expiryDay[0]), int.Parse(expiryTime[0]), int.Parse(expiryTime[1]), int.Parse(expiryTime[2]), DateTimeKind.Local).ToUniversalTime();
		// A past delivery time becomes now. The checks below return silently if the expiry has
		// already passed or comes before delivery.
		if (message.deliveryDate < DateTime.UtcNow)
		{
			message.deliveryDate = DateTime.UtcNow;
		}
		if (message.dateOfExpiry < DateTime.UtcNow)
		{
			// Cannot send a message that has already expired
			return;
		}
		if (message.dateOfExpiry < message.deliveryDate)
		{
			// Cannot send a message that expired before it was delivered
			return;
		}
		message.titleKey = titleKey.text;
		message.descriptionKey = descriptionKey.text;
		message.body = jsonBody.text;
		// Line breaks are removed, so ids typed on several lines are joined into one string.
		message.targetPlayerIds = playerIds.text.Replace("\r", string.Empty).Replace("\n", string.Empty);
		message.targetGroupId = groupId.text;
		message.customTargetQuery = customTargetQuery.text;
		message.source = "Studio Support";
		// The dropdown index picks the name from the list built in Start, and Enum.Parse turns it
		// back into the value.
		message.messageType = (OnlineMessageType)Enum.Parse(typeof(OnlineMessageType), this.msgTypesStringList[messageTypeDropdown.value]);
		message.messageTarget = (OnlineMessageTarget)Enum.Parse(typeof(OnlineMessageTarget), this.targetTypesStringList[this.messageTargetDropdown.value]);

		FENLAREXOnlineManager.Instance.SendOnlineMessage(message, (LogEventResponse _response) =>
		{
			// Unscheduled sends reset the dates to the current time when the response arrives.
			if (!isScheduledToggle.isOn)
			{
				RefreshDates();
			}
		});
	}
}
