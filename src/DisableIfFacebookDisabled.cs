/*
 * Hides its object every time it is enabled while Facebook login is turned off in GameFSM.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisableIfFacebookDisabled : MonoBehaviour
{
    private void OnEnable()
    {
        if (GameFSM.Instance.enableFacebookLogin == false)
            this.gameObject.SetActive(false);
    }
}
