/*
 * Shows a message window with a title and text, then hides it once GameFSM reports online
 * initialization or its state machine enters the loading state. Open subscribes both handlers, and
 * disabling the object removes them again.
 */
using UnityEngine;
using UnityEngine.UI;

public class SyncWindow : MonoBehaviour
{
    public Text title;
    public Text msg;

    private void Awake()
    {
        // Starts hidden so the window appears only through Open.
        gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        GameFSM.OnOnlineInitialized -= GameFSM_OnOnlineInitialized;

        if (GameFSM.Instance != null)
        {
            GameFSM.Instance.fsm.OnStateChange -= GameFSM_Instance_fsm_OnStateChange;
        }

    }

    // Update is called once per frame
    void Update()
    {

        if (this.gameObject.activeSelf)
        {
        }
    }

    public void Open(string _title, string _msg)
    {

        title.text = _title;
        msg.text = _msg;

        this.gameObject.SetActive(true);

        // Removing before adding keeps repeated Open calls from subscribing a handler twice.
        GameFSM.OnOnlineInitialized -= GameFSM_OnOnlineInitialized;
        GameFSM.OnOnlineInitialized += GameFSM_OnOnlineInitialized;

        GameFSM.Instance.fsm.OnStateChange -= GameFSM_Instance_fsm_OnStateChange;
        GameFSM.Instance.fsm.OnStateChange += GameFSM_Instance_fsm_OnStateChange;


    }

    void GameFSM_Instance_fsm_OnStateChange(FSM.FSMState _oldState, FSM.FSMState _newState)
    {
        // Only a change into the loading state closes the window.
        if (_newState == GameFSM.Instance.loadingState)
        {
            Close();

        }
    }

    void GameFSM_OnOnlineInitialized()
    {
        Close();
    }

    public void Close()
    {

        // Deactivating runs OnDisable, which unsubscribes both handlers.
        this.gameObject.SetActive(false);

    }




}
