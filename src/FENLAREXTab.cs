/*
 * A tab with on and off visuals. Setting toggle shows one visual, hides the other and makes the
 * button non-interactable while on; reading it returns whether the on visual is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class FENLAREXTab : MonoBehaviour
{
    public bool toggle
    {
        get { return onTab.activeInHierarchy; }
        set
        {
            btn.Button.interactable = !value;

            onTab.SetActive(value);
            offTab.SetActive(!value);
        }
    }

    [SerializeField]
    GameObject onTab;

    [SerializeField]
    GameObject offTab;

    public RebornButton btn;
}
