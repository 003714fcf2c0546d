/*
 * Fills one unlock entry with the building's icon and either the localized new label or a
 * plus-sign count; for example, 3 shows "+3".
 */
using UnityEngine;
using UnityEngine.UI;

public class FENLAREXUnlockHqBuilding : MonoBehaviour
{
    public Image icon;
    public Text infoLabel;

    public void Initialize(Building _building, int _quantity, bool _isNew)
    {
        if(_isNew)
        {
            infoLabel.text = RebornLocalization.Get("_NEW");
        }
        else
        {
            infoLabel.text = "+" + _quantity.ToString();
        }
        icon.sprite = _building.GetIconBuilding();
    }
}
