/*
 * Abstract base for task settings keyed by TaskTypes, holding an icon and an optional completion
 * clip. DoTaskAction plays that clip on the UI mixer when one is set. Subclasses decide through
 * CanCreateTask whether a task may start for a target and level, returning the reason through the
 * out string.
 */
using Reborn.TaskManaging;
using UnityEngine;

public abstract class FENLAREXTaskProperty : TaskProperties<TaskTypes>
{
	public Sprite icon;
	public AudioClip audioClipWhenCompleted = null; // This is what plays when the task is completed

	/// <summary>
	/// Overrides that do not call this base method will not play the completion clip.
	/// </summary>
	public override void DoTaskAction(Task<TaskTypes> _task)
	{
		if (audioClipWhenCompleted != null)
		{
			SoundManager.Instance.Play2DSound(audioClipWhenCompleted, SoundManager.SoundMangerAudiomixers.UI);
		}
	}

	public abstract bool CanCreateTask(AbstractEntity _target, int _level, out string _errorMsg);
}
