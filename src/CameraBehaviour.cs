/*
 * Scene singleton that lets other code switch the main camera on or off; ToggleCamera does nothing
 * while mainCamera is unassigned.
 */
using UnityEngine;

public class CameraBehaviour : MonoBehaviour
{
    public static CameraBehaviour Instance { get; private set; }

    public Camera mainCamera;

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

    public void ToggleCamera(bool _enabled)
    {
        if (mainCamera != null)
        {
            mainCamera.enabled = _enabled;
        }
    }
}
