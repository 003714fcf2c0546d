/*
 * Task states. The task manager finishes RUNNING tasks once their end date passes;
 * WAITING_MANUAL_COMPLETE tasks are left alone.
 */
namespace Reborn.TaskManaging
{
    public enum Status
    {
        RUNNING,
        WAITING_MANUAL_COMPLETE
    }
}
