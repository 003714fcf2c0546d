/*
 * Developer menu singleton, together with a static flag that enables the menu.
 */
using UnityEngine;

public class DeveloperMenu : MonoBehaviour
{
    public static bool DeveloperMenuEnabled;
    public static DeveloperMenu instance;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// Returns the game FSM to the city state before the menu hides itself.
    /// </summary>
    public void ConfigureGameFSMBeforeExitting()
    {
        GameFSM.Instance.fsm.ChangeState(GameFSM.Instance.cityState);
        gameObject.SetActive(false);
    }
}
