/*
 * Shows its children only while its vertical distance from the viewport is within the viewport's
 * height. If it is visible with no children yet, it asks the parent slot to show its icon.
 */
using UnityEngine;

public class ScrollAutoHideElement : MonoBehaviour
{
    public RectTransform viewport;

    public void ForceRefresh()
    {
        bool visible = Mathf.Abs(transform.position.y - viewport.position.y) <= viewport.sizeDelta.y;
        if (visible && transform.childCount == 0)
        {
            transform.parent.GetComponent<FENLAREXConsumableStorehouseSlotBase>().ShowIcon();
        }
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(visible);
        }
    }
}
