/*
 * Empty base component for storehouse slots and empty slots.
 */
using UnityEngine;

public class FENLAREXSlotUI : MonoBehaviour
{
}
