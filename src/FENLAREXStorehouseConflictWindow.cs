using UnityEngine;
using UnityEngine.UI;

public class FENLAREXStorehouseConflictWindow : MonoBehaviour
{
    public Text message;
    public RebornButton closeButton;

    void Awake()
    {
        closeButton.OnClickEvent += CloseHandler;
    }

    public void Open(ConsumableBoosterPrefab _booster)
    {
        message.text = RebornLocalization.Get("BOOSTER_CONFLICT", RebornLocalization.Get(_booster.consumableDef.type + "_BOOSTER"));
    }

    void CloseHandler(GameObject _source)
    {
        gameObject.SetActive(false);
    }
}
