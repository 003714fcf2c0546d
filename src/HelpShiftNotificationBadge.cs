/*
 * Shows an unread-message count on a badge and keeps it current. Outside the editor, enabling
 * caches the help manager from GameFSM and waits for the static online-initialized event. That
 * event runs Initialize, which sets the first count, starts a ten-second polling coroutine and
 * subscribes to conversation answers. Every count arrives as a string and goes through
 * UpdateBadge, which hides the badge's parent on "0" and otherwise shows it, with a sound and a
 * punch-scale tween only when it was hidden before.
 */
using DG.Tweening;
using Reborn.Core;
using UnityEngine;
using UnityEngine.UI;

public class HelpShiftNotificationBadge : MonoBehaviour
{
	public Text badgeText;
	public AudioClip sound;
	
    private HelpShiftManager helpShiftManager;

    void OnEnable()
    {
        if (!Application.isEditor)
        {
            if (helpShiftManager == null) helpShiftManager = GameFSM.Instance.HelpShiftProperty;
            GameFSM.OnOnlineInitialized += GameFSM_OnOnlineInitialized;
        }
    }

    void OnDisable()
    {
        if (GameFSM.Instance != null)
        {
            GameFSM.Instance.HelpShiftProperty.OnConversationAnswered -= OnMessageAnswered;
        }
        GameFSM.OnOnlineInitialized -= GameFSM_OnOnlineInitialized;
    }
	
	void GameFSM_OnOnlineInitialized()
	{
		Initialize();
	}
	
    public void UpdateBadge(string _unreadMessages)
    {
        // Unity's overloaded equality makes a destroyed component compare equal to null, so
        // callbacks that arrive after destruction stop here.
        if (this == null) return;
        if (badgeText == null) return;
        badgeText.text = _unreadMessages;
        if (_unreadMessages == "0")
            badgeText.transform.parent.gameObject.SetActive(false);
        else
        {
            if(!badgeText.transform.parent.gameObject.activeInHierarchy)
            {
                if (SoundManager.Instance != null)
                {
                    SoundManager.Instance.Play2DSound(sound);
                }
                // The scale is reset first so the punch always starts from normal size rather than
                // from a leftover tween scale.
                badgeText.transform.parent.localScale = Vector3.one;
                badgeText.transform.parent.DOPunchScale(Vector3.one * 1.3f, 1f, 10, 1f);
            }
            badgeText.transform.parent.gameObject.SetActive(true);
        }
    }

    private void OnMessageAnswered(string _message)
    {
        UpdateBadge(_message);
    }

    private void Initialize()
    {
        UpdateBadge(helpShiftManager.GetNotificationCount(false));
        StartCoroutine(TimedCheck());
        helpShiftManager.OnConversationAnswered += OnMessageAnswered;
    }

    System.Collections.IEnumerator TimedCheck()
    {
        helpShiftManager.GetNotificationCount(true);
        // Each pass starts a fresh coroutine after ten seconds instead of looping, and the count
        // returned above is discarded.
        yield return new WaitForSeconds(10f);
        StartCoroutine(TimedCheck());
    }
}
