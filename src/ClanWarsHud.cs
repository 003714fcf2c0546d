/*
 * Clan wars scene singleton that exposes the clan window. It is registered in Awake and cleared on
 * destroy only while it is still the current instance.
 */
using UnityEngine;

public class ClanWarsHud : MonoBehaviour
{
    public static ClanWarsHud Instance { get; private set; }

    public ClanWindow clanWindow;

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
