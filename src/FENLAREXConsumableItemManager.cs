/*
 * Singleton that loads consumable prefabs from Resources by path.
 */
using UnityEngine;

public class FENLAREXConsumableItemManager : MonoBehaviour
{
    public static FENLAREXConsumableItemManager Instance { get; private set; }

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

    public ConsumableItemPrefab GetItemPrefabObjectData(string _objPath)
    {
        return GetConsumablePrefab<ConsumableItemPrefab>(_objPath);
    }

    /// <summary>
    /// A null or empty path returns null without a load; Resources.Load also returns null when
    /// nothing of type T is at the path, such as a plain consumable requested as
    /// ConsumableBoosterPrefab.
    /// </summary>
    public T GetConsumablePrefab<T>(string _path) where T : ConsumableItemPrefab
    {
        if (string.IsNullOrEmpty(_path))
        {
            return null;
        }
        return Resources.Load<T>(_path);
    }
}
