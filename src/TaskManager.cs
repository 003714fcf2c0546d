/*
 * For each task type T, keeps active tasks by string key. Every frame it finishes each RUNNING
 * task whose end date has passed, first removing the task and then calling its properties' action.
 * Because the static lives in a generic class, there is one Instance per T.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Reborn.TaskManaging
{
    public abstract class TaskManager<T> : MonoBehaviour
    {
        public static TaskManager<T> Instance { get; private set; }

        private Dictionary<string, Task<T>> activeTasks = new Dictionary<string, Task<T>>();

        protected virtual void Awake()
        {
            Instance = this;
        }

        protected virtual void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }

        void Update()
        {
            // Iterates over a copy, so removing entries, or an action that adds or removes tasks,
            // cannot break the loop.
            foreach (KeyValuePair<string, Task<T>> entry in new List<KeyValuePair<string, Task<T>>>(activeTasks))
            {
                if (entry.Value.status == Status.RUNNING && entry.Value.GetLocalEndDate() <= DateTime.Now)
                {
                    // Removal comes first, so an action that throws still leaves the task gone,
                    // and a task the action re-adds under the same key stays.
                    activeTasks.Remove(entry.Key);
                    entry.Value.properties.DoTaskAction(entry.Value);
                }
            }
        }

        public Dictionary<string, Task<T>> GetAllActiveTasks()
        {
            // Hands out the live dictionary, so callers' changes are what Update checks.
            return activeTasks;
        }
    }
}
