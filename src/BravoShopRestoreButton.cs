/*
 * Calls ShopManager.RestorePurchases on click. Awake hides the button, so it stays hidden until
 * activated elsewhere, and the click handler is attached only while it is enabled.
 */
using UnityEngine;


public class BravoShopRestoreButton : MonoBehaviour
{
    public RebornButton restoreButton;

    void Awake()
    {
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        restoreButton.OnClickEvent += Restore;
    }

    void OnDisable()
    {
        restoreButton.OnClickEvent -= Restore;
    }

    void Restore(GameObject _target)
    {
        ShopManager.Instance.RestorePurchases();
    }

}
