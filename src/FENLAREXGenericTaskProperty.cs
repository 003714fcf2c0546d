/*
 * Task property that allows a new task only when no active task already targets the same entity.
 */
using Reborn.TaskManaging;

public class FENLAREXGenericTaskProperty : FENLAREXTaskProperty
{
    public override bool CanCreateTask(AbstractEntity _target, int _level, out string _errorMsg)
    {
        foreach (Task<TaskTypes> task in TaskManager<TaskTypes>.Instance.GetAllActiveTasks().Values)
        {
            if (task.GetTarget() == _target)
            {
                _errorMsg = RebornLocalization.Get("TASK_ALREADY_ACTIVE");
                return false;
            }
        }
        // On success the error message is left as null.
        _errorMsg = null;
        return true;
    }
}
