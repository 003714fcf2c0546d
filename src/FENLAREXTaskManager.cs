/*
 * Binds the generic task manager to the TaskTypes enum. It subscribes to
 * GameFSM.OnOnlineInitialized in Awake and unsubscribes in OnDestroy; that handler and the pause
 * hook have empty bodies.
 */
using Reborn.TaskManaging;


public enum TaskTypes
{
	PVE_FIGHT,
	HEALING,
	LEVELING_UP,
	TRAINING,
	UPGRADE
}

public class FENLAREXTaskManager : TaskManager<TaskTypes>
{
	protected override void Awake()
	{
		base.Awake();

		GameFSM.OnOnlineInitialized += GameFSM_OnOnlineInitialized;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		// Removing the handler from the static event stops it holding and calling this destroyed
		// component.
		GameFSM.OnOnlineInitialized -= GameFSM_OnOnlineInitialized;
	}
	
	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{

		}
	}

	private void GameFSM_OnOnlineInitialized()
	{
	}
	
}
