/*
 * Read-only panel that previews one message asset. Start hides it, and each Initialize call shows
 * it and copies the asset's keys, flags, and type and target names into the text fields and
 * toggles.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnlineMessagesAdminMenuMessageInfo : MonoBehaviour
{
    public Text title;
    public Text source;
    public Text message;
    public Text type;
    public Text target;
    public Toggle push;
    public Toggle auto;

    public void Start()
    {
        this.Hide();
    }

    /// <summary>
    /// Called on every dropdown change in the admin menu; activating the object first undoes Hide.
    /// </summary>
    public void Initialize(OnlineMessagesSO _onlineMessage)
    {
        this.gameObject.SetActive(true);
        this.title.text = _onlineMessage.titleKey;
        this.message.text = _onlineMessage.messageKey;
        this.source.text = _onlineMessage.sourceKey;

        // A value outside the listed cases leaves the text from the previous call in place.
        switch (_onlineMessage.messageType)
        {
            case OnlineMessageType.TYPE_INFO:
                {
                    this.type.text = "INFO";
                    break;
                }
            case OnlineMessageType.TYPE_GIFT:
                {
                    this.type.text = "GIFT";
                    break;
                }
            case OnlineMessageType.TYPE_URL:
                {
                    this.type.text = "URL";
                    break;
                }
        }

        // Unlike the admin menu's field switching, this switch also names custom targets.
        switch (_onlineMessage.messageTarget)
        {
            case OnlineMessageTarget.TARGET_BROADCAST:
                {
                    this.target.text = "BROADCAST";
                    break;
                }
            case OnlineMessageTarget.TARGET_INDIVIDUAL:
                {
                    this.target.text = "INDIVIDUAL";
                    break;
                }
            case OnlineMessageTarget.TARGET_GROUP:
                {
                    this.target.text = "GROUP";
                    break;
                }
            case OnlineMessageTarget.TARGET_CUSTOM:
                {
                    this.target.text = "CUSTOM";
                    break;
                }
        }

        this.push.isOn = _onlineMessage.hasToPushNotifications;
        this.auto.isOn = _onlineMessage.hasToShowAuto;
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
