/*
 * Prefab component that carries an equipment's info, including its rarity.
 */
using UnityEngine;

public class EquipableItemPrefab : MonoBehaviour
{
    public EquipmentInfo equipmentInfo;
}
