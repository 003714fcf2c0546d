/*
 * City scene singleton that owns the city state machine and a named minigame state.
 */
using FSM;
using UnityEngine;

public class CityManager : MonoBehaviour
{
    public static CityManager Instance { get; private set; }

    public FSMStateMachine Fsm { get; private set; } = new FSMStateMachine();
    public FSMState minigameState = new FSMState("Minigame");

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
