/*
 * Base task settings asset whose end-of-task action is empty unless a subclass overrides it.
 */
using UnityEngine;

namespace Reborn.TaskManaging
{
    public abstract class TaskProperties<T> : ScriptableObject
    {
        public virtual void DoTaskAction(Task<T> _task)
        {
        }
    }
}
