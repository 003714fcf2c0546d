/*
 * Map HUD singleton that exposes its rewards window. The instance is cleared on destroy only if it
 * still points to this object.
 */
using UnityEngine;

public class MapHud : MonoBehaviour
{
    public static MapHud Instance { get; private set; }

    public WorldMapRewardsWindow worldMapRewardsWindow;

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
}
