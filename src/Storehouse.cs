/*
 * Gives item capacity per level, clamping the index; for example, level 9 with 3 entries reads
 * entry 2.
 */
using UnityEngine;

public class Storehouse : MonoBehaviour
{
    public int[] maxItemsAllowed;

    public int GetItemCapacity(int _levelIndex)
    {
        return maxItemsAllowed[Mathf.Clamp(_levelIndex, 0, maxItemsAllowed.Length - 1)];
    }
}
