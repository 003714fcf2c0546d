/*
 * Shows the booster conflict message, naming the type of the conflicting booster.
 */
using UnityEngine;
using UnityEngine.UI;

public class FENLAREXStorehouseConflictWindow : MonoBehaviour
{
    public Text message;

    public void Open(ConsumableBoosterPrefab _booster)
    {
        // The type name builds the inner key, so GOLD looks up GOLD_BOOSTER.
        message.text = RebornLocalization.Get("BOOSTER_CONFLICT", RebornLocalization.Get(_booster.consumableDef.type + "_BOOSTER"));
    }
}
