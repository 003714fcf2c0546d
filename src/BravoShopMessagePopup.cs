/*
 * Base for shop message popups. Open activates the popup and shows the localized message. A null
 * or empty message keeps the text already shown. Subclasses define how Close works and call Hide
 * to deactivate.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class BravoShopMessagePopup : MonoBehaviour
{
    public Text messageText;

    public virtual void Open(string _message)
    {
        gameObject.SetActive(true);
        LocalizeMessage(_message);
    }

    public abstract void Close(string _message, float _delay);

    protected void Hide()
    {
        gameObject.SetActive(false);
    }

    protected void LocalizeMessage(string _message)
    {
        if (!string.IsNullOrEmpty(_message))
        {
            messageText.text = RebornLocalization.Get(_message);
        }
    }
}
