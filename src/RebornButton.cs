/*
 * Wraps the UI Button on the same object, found on first use and then cached, and raises its
 * clicks as OnClickEvent with this GameObject. If no Button is present, no click is ever raised.
 * interactable only forwards to the Button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RebornButton : MonoBehaviour
{
    public event Action<GameObject> OnClickEvent;

    private Button button;

    public Button Button
    {
        get
        {
            if (button == null)
            {
                button = GetComponent<Button>();
            }
            return button;
        }
    }

    public bool interactable
    {
        set { Button.interactable = value; }
    }

    void Awake()
    {
        if (Button != null)
        {
            Button.onClick.AddListener(HandleClick);
        }
    }

    private void HandleClick()
    {
        if (OnClickEvent != null)
        {
            OnClickEvent(gameObject);
        }
    }
}
