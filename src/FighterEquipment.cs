/*
 * Maps each SlotType to an item by its enum value, so items must follow the order of the enum.
 */
using UnityEngine;

public class FighterEquipment : MonoBehaviour
{
    public GameObject[] items;

    public GameObject GetItem(SlotType _slot)
    {
        return items[(int)_slot];
    }
}
