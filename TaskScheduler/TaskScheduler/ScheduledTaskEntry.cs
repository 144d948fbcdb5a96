/*
 * Holds one registered task's type, its interval or cron schedule, its startup flag and its last
 * run time.
 */
namespace TaskScheduler;

internal class ScheduledTaskEntry
{
    public required Type TaskType { get; init; }
    public TimeSpan? Interval { get; init; }
    public string? CronExpression { get; init; }
    public bool RunOnStartup { get; init; }
    public DateTime? LastRunUtc { get; set; }
}
