/*
 * Empty slot that shows or hides its lock panel and sets its unlock text.
 */
using UnityEngine;
using UnityEngine.UI;

public class FENLAREXEmptySlot : FENLAREXSlotUI
{
    public GameObject lockPanel;
    public Text unlockText;

    public void Initialize(bool _locked, string _text)
    {
        lockPanel.SetActive(_locked);
        unlockText.text = _text;
    }
}
