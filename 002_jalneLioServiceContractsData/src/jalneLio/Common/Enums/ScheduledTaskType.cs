/*
 * Scheduled task kinds; only None, the zero default, is declared.
 */
namespace jalneLio.Common.Enums.ScheduledTasks
{
    public enum ScheduledTaskType
    {
        None = 0,
    }
}
