/*
 * Admin screen that sends predefined online messages. A login button sets the preview or live
 * flag, turns on maintenance mode and starts the game state machine bootstrap. When GameFSM raises
 * OnOnlineInitialized, InitializeMessagesScreen swaps screens, loads the message assets from the
 * project folder into messages, and fills the dropdown with a placeholder followed by each asset's
 * name. Picking an option sets selectedMessageIndex, shows the matching target field and previews
 * the message. Pressing send builds an OnlineMessage from that asset plus the typed targets and
 * dates, hands it to the online manager and shows the response text.
 */
using GameSparks.Api.Responses;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;


public class OnlineMessagesAdminMenu : MonoBehaviour
{
	public OnlineMessagesSO[] messages;
	public Dropdown dropdown;
	public RebornButton sendButton;
	/// <summary>
	/// Index into messages, one less than the dropdown option because option 0 is the placeholder;
	/// starts at 0.
	/// </summary>
	private int selectedMessageIndex;

	public InputField playerIds;
	public InputField groupId;
	public GameObject daliverDateGameObject;
	public InputField deliveryDate;
	public InputField dateOfExpiry;
	public Toggle isScheduledToggle;
    public Text infoMessage;

    public GameObject initialScreen;
    public GameObject messagesScreen;

    public OnlineMessagesAdminMenuMessageInfo templateToShowSelectedMessage;

    public void Awake()
    {
        this.initialScreen.SetActive(true);
        this.messagesScreen.SetActive(false);
    }

    public void LoginPreview()
    {
        GameFSM.OnOnlineInitialized -= this.InitializeMessagesScreen;
        GameFSM.OnOnlineInitialized += this.InitializeMessagesScreen;

        // This flag is the only difference from LoginLive; it chooses which backend the bootstrap
        // connects to.
        GameSparksSettings.PreviewBuild = true;
        FENLAREXOnlineManager.PerformingMaintenance = true;
        // Load the game fsm to properly initialize the check up stuff that will request new credentials for this scene
        GameFSM.Instance.CompleteInitBoostrap();
    }

    public void LoginLive()
    {
        GameFSM.OnOnlineInitialized -= this.InitializeMessagesScreen;
        GameFSM.OnOnlineInitialized += this.InitializeMessagesScreen;

        GameSparksSettings.PreviewBuild = false;
        FENLAREXOnlineManager.PerformingMaintenance = true;
        // Load the game fsm to properly initialize the check up stuff that will request new credentials for this scene
        GameFSM.Instance.CompleteInitBoostrap();
    }

    /// <summary>
    /// Runs once per accepted login, as each press removes before adding; it unsubscribes itself
    /// so a later re-initialization does not add listeners again.
    /// </summary>
    public void InitializeMessagesScreen()
    {
        this.initialScreen.SetActive(false);
        this.messagesScreen.SetActive(true);

        GameFSM.OnOnlineInitialized -= this.InitializeMessagesScreen;
        // OnDestroy removes this subscription.
        this.sendButton.OnClickEvent += this.SendMessage;
        // Must run before the dropdown is built, since the options below are read from the
        // messages array it fills.
        this.GetMessages();

        this.playerIds.transform.parent.gameObject.SetActive(false);
        this.groupId.gameObject.SetActive(false);
		this.dropdown.onValueChanged.AddListener(this.OnMessageValueChanged);
		this.dropdown.ClearOptions();

		List<string> optionsString = new List<string>();
		optionsString.Add("Select a Mesagge");
		for (int i = 0; i < messages.Length; i++)
		{
			optionsString.Add(messages[i].name);
		}
		this.dropdown.AddOptions(optionsString);

		// Editing the delivery date moves the expiry to seven days after it.
		this.deliveryDate.onEndEdit.AddListener((string arg0) => { this.RefreshExpiryDate(); });
		// The delivery date row stays hidden until the scheduled toggle is turned on;
		// ChangeScheduledListener shows it.
		this.daliverDateGameObject.SetActive(false);
		this.isScheduledToggle.onValueChanged.AddListener(this.ChangeScheduledListener);

		// Fills both date fields so SendMessage has text to parse even if the user types nothing.
		this.RefreshDates();
	}

	public void OnDestroy()
    {
        this.sendButton.OnClickEvent -= this.SendMessage;
    }

	public void OnMessageValueChanged(int _optionIndex)
	{
		// Choosing the placeholder keeps the previous index, so the last message (or messages[0]
		// at start) stays selected. Choosing option 3 selects messages[2].
		if(_optionIndex > 0)
        {
			this.selectedMessageIndex = _optionIndex - 1;
        }
		
		OnlineMessagesSO selectedMessageValue = this.messages[this.selectedMessageIndex];

		// A target not listed here, such as custom, leaves both fields as they were.
		if (selectedMessageValue.messageTarget == OnlineMessageTarget.TARGET_BROADCAST)
        {
			this.playerIds.transform.parent.gameObject.SetActive(false);
			this.groupId.gameObject.SetActive(false);
		}
		else if(selectedMessageValue.messageTarget == OnlineMessageTarget.TARGET_INDIVIDUAL)
		{
			this.playerIds.transform.parent.gameObject.SetActive(true);
			this.groupId.gameObject.SetActive(false);
		}
		else if (selectedMessageValue.messageTarget == OnlineMessageTarget.TARGET_GROUP)
		{
			this.playerIds.transform.parent.gameObject.SetActive(false);
			this.groupId.gameObject.SetActive(true);
        }

        this.templateToShowSelectedMessage.Initialize(selectedMessageValue);
    }

	public void SendMessage(GameObject _source)
	{
		OnlineMessage onlineMessage = new OnlineMessage();
		OnlineMessagesSO selectedOnlineMessage = this.messages[this.selectedMessageIndex];
		onlineMessage.isScheduled = this.isScheduledToggle.isOn;
		onlineMessage.hasToPushNotifications = selectedOnlineMessage.hasToPushNotifications;
		onlineMessage.hasToShowAutomatically = selectedOnlineMessage.hasToShowAuto;
		onlineMessage.titleKey = selectedOnlineMessage.titleKey;
		onlineMessage.descriptionKey = selectedOnlineMessage.messageKey;
		onlineMessage.body = selectedOnlineMessage.GenerateJson();
		onlineMessage.targetPlayerIds = this.playerIds.text;
		onlineMessage.targetGroupId = this.groupId.text;
		onlineMessage.source = selectedOnlineMessage.sourceKey;
		onlineMessage.messageType = selectedOnlineMessage.messageType;
		onlineMessage.messageTarget = selectedOnlineMessage.messageTarget;

		// A gift-type asset is cast to OnlineGiftMessageSO to read its chest path, so gift assets
		// must be of that class or the cast throws.
		if (onlineMessage.messageType == OnlineMessageType.TYPE_GIFT)
		{
			OnlineGiftMessageSO giftMessage = (OnlineGiftMessageSO)selectedOnlineMessage;
			onlineMessage.chestModelPath = giftMessage.chestModelPath;
		}

		// The pattern reads the unpadded text RefreshDates writes, for example 9:5:0 for 09:05:00.
		// Text in any other shape throws FormatException before anything is sent.
		onlineMessage.dateOfExpiry = DateTime.ParseExact(this.dateOfExpiry.text, "d/M/yyyy H:m:s", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeLocal | System.Globalization.DateTimeStyles.AdjustToUniversal);
		onlineMessage.deliveryDate = DateTime.ParseExact(this.deliveryDate.text, "d/M/yyyy H:m:s", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeLocal | System.Globalization.DateTimeStyles.AdjustToUniversal);
		// The typed time is local, as RefreshDates writes it, and is turned into UTC before it is
		// compared with UTC now.
		if (onlineMessage.deliveryDate < DateTime.UtcNow)
		{
			// A past delivery time is moved to now, so an unscheduled send goes out at once.
			onlineMessage.deliveryDate = DateTime.UtcNow;
		}
		// The two checks below return without feedback and leave the button enabled.
		if (onlineMessage.dateOfExpiry < DateTime.UtcNow)
		{
			// Cannot send a message that has already expired
			return;
		}
		if (onlineMessage.dateOfExpiry < onlineMessage.deliveryDate)
		{
			// Cannot send a message that expired before it was delivered
			return;
		}

        // Stays disabled until the response callback, so one message cannot be sent twice while
        // waiting.
        this.sendButton.GetComponent<Button>().interactable = false;
        FENLAREXOnlineManager.Instance.SendOnlineMessage(onlineMessage, (LogEventResponse _response) =>
		{
            this.sendButton.GetComponent<Button>().interactable = true;
            if (_response.HasErrors)
            {
                this.infoMessage.color = Color.red;
            }
            else
            {
                this.infoMessage.color = Color.green;
            }
				// Shows the raw response JSON, coloured red on error and green otherwise.
				this.infoMessage.text = _response.JSONString;
			// After an unscheduled send the dates are reset to the current time for the next send;
			// scheduled dates are kept.
			if (!this.isScheduledToggle.isOn)
			{
				RefreshDates();
			}
		});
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
		daliverDateGameObject.SetActive(scheduled);
	}

	/// <summary>
	/// Writes now and now plus seven days with the same time of day, unpadded, in the d/M/yyyy
	/// H:m:s shape that the parsers expect.
	/// </summary>
	private void RefreshDates()
	{
		DateTime deliveryDateTime = DateTime.Now;
		DateTime dateOfExpiryTime = deliveryDateTime.AddDays(7);
		deliveryDate.text = deliveryDateTime.Day + "/" + deliveryDateTime.Month + "/" + deliveryDateTime.Year + " " + deliveryDateTime.Hour + ":" + deliveryDateTime.Minute + ":" + deliveryDateTime.Second;
		dateOfExpiry.text = dateOfExpiryTime.Day + "/" + dateOfExpiryTime.Month + "/" + dateOfExpiryTime.Year + " " + deliveryDateTime.Hour + ":" + deliveryDateTime.Minute + ":" + deliveryDateTime.Second;
	}

	private void RefreshExpiryDate()
	{
		// Parsed without a DateTimeStyles value, so no UTC conversion happens; only the date moves
		// by seven days and the time of day is copied.
		DateTime deliveryDateTime = DateTime.ParseExact(this.deliveryDate.text, "d/M/yyyy H:m:s", System.Globalization.CultureInfo.InvariantCulture);
		DateTime dateOfExpiryTime = deliveryDateTime.AddDays(7);
		dateOfExpiry.text = dateOfExpiryTime.Day + "/" + dateOfExpiryTime.Month + "/" + dateOfExpiryTime.Year + " " + deliveryDateTime.Hour + ":" + deliveryDateTime.Minute + ":" + deliveryDateTime.Second;
	}

	/// <summary>
	/// Reads the message folder under Application.dataPath, so it needs that folder on disk.
	/// </summary>
	public void GetMessages()
	{
		string localPath = "Data/FENLAREX ScriptableObjects/OnlineMessages/Messages";

		List<OnlineMessagesSO> messagesList = new List<OnlineMessagesSO>();

		string[] fileEntries = Directory.GetFiles(Application.dataPath + "/" + localPath);
		foreach (string fileName in fileEntries)
		{
			// Only the part from the last '/' onward is appended, giving the project-relative
			// "Assets/..." path that AssetDatabase.LoadAssetAtPath expects.
			int lastSlashIndex = fileName.LastIndexOf("/");

			string assetPath = "Assets/" + localPath;

			if (lastSlashIndex > 0)
				assetPath += fileName.Substring(lastSlashIndex);
			messagesList.Add(UnityEditor.AssetDatabase.LoadAssetAtPath<OnlineMessagesSO>(assetPath));
		}

		// Replaces any array assigned in the inspector with the loaded assets, in the order the
		// directory listing returns them.
		this.messages = new OnlineMessagesSO[messagesList.Count];
		for(int i = 0; i < messagesList.Count; i++)
        {
			this.messages[i] = messagesList[i];
		}
	}
}
