/*
 * Singleton that loads equipable prefabs from Resources; a null or empty path returns null without
 * a load attempt.
 */
using UnityEngine;

public class FENLAREXEquipableItemManager : MonoBehaviour
{
    public static FENLAREXEquipableItemManager Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public EquipableItemPrefab GetItemPrefabObjectData(string _objPath)
    {
        if (string.IsNullOrEmpty(_objPath))
        {
            return null;
        }
        // Also returns null when no EquipableItemPrefab exists at the path.
        return Resources.Load<EquipableItemPrefab>(_objPath);
    }
}
