/*
 * Show places a copy of the item's GameObject under this icon. Remove destroys the icon along with
 * it.
 */
using UnityEngine;

public class SlotIcon : MonoBehaviour
{
    public void Show(ConsumableItemPrefab _item)
    {
        Instantiate(_item.gameObject, transform);
    }

    public void Remove()
    {
        Destroy(gameObject);
    }
}
