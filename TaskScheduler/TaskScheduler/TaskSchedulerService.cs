/*
 * Runs registered tasks in the background. Startup tasks run once first; after that, every 30
 * seconds each entry is checked and due tasks run one after another, each in its own DI scope.
 * Because runs are awaited in sequence, a long task delays the checks and runs of all the others.
 * LastRunUtc on each entry is the only state kept between ticks, and it is written after each run,
 * whether the run succeeded or failed.
 */
using Cronos;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using TaskScheduler;

namespace TaskScheduler;

internal class TaskSchedulerService : BackgroundService
{
    private readonly IServiceScopeFactory _scopeFactory;
    private readonly ILogger<TaskSchedulerService> _logger;
    private readonly List<ScheduledTaskEntry> _entries;

    private static readonly TimeSpan TickInterval = TimeSpan.FromSeconds(30);

    public TaskSchedulerService(
        IServiceScopeFactory scopeFactory,
        ILogger<TaskSchedulerService> logger,
        IEnumerable<ScheduledTaskEntry> entries)
    {
        _scopeFactory = scopeFactory;
        _logger = logger;
        _entries = entries.ToList();
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        _logger.LogInformation("TaskScheduler started with {Count} registered task(s).", _entries.Count);

        // Run tasks configured to run on startup
        foreach (var entry in _entries.Where(e => e.RunOnStartup))
        {
            await RunTaskAsync(entry, stoppingToken);
        }

        // Main loop
        while (!stoppingToken.IsCancellationRequested)
        {
            // This throws when the host stops, which ends the loop and the service.
            await Task.Delay(TickInterval, stoppingToken);

            var utcNow = DateTime.UtcNow;

            foreach (var entry in _entries)
            {
                if (IsDue(entry, utcNow))
                {
                    await RunTaskAsync(entry, stoppingToken);
                }
            }
        }
    }

    private bool IsDue(ScheduledTaskEntry entry, DateTime utcNow)
    {
        // Interval-based trigger
        if (entry.Interval is not null)
        {
            if (entry.LastRunUtc is null) return true; // never ran
            return utcNow - entry.LastRunUtc.Value >= entry.Interval.Value;
        }

        // Cron-based trigger
        if (!string.IsNullOrWhiteSpace(entry.CronExpression))
        {
            var cron = CronExpression.Parse(entry.CronExpression);
            // Without a previous run, only occurrences in the last minute count, which the
            // 30-second tick normally catches. For example, for a daily 08:00 schedule and a last
            // run yesterday at 08:00:40, the next occurrence is today at 08:00, and the task is
            // due once now passes it.
            var baseTime = entry.LastRunUtc ?? utcNow.AddMinutes(-1);
            var next = cron.GetNextOccurrence(baseTime, inclusive: false);
            return next.HasValue && next.Value <= utcNow;
        }

        return false;
    }

    private async Task RunTaskAsync(ScheduledTaskEntry entry, CancellationToken ct)
    {
        var taskName = entry.TaskType.Name;

        try
        {
            _logger.LogInformation("Running scheduled task: {Task}", taskName);

            using var scope = _scopeFactory.CreateScope();
            var task = (IScheduledTask)scope.ServiceProvider.GetRequiredService(entry.TaskType);
            // Cancellation on host shutdown escapes the catch below and ends the service loop.
            await task.ExecuteAsync(ct);

            entry.LastRunUtc = DateTime.UtcNow;

            _logger.LogInformation("Scheduled task {Task} completed successfully.", taskName);
        }
        catch (Exception ex) when (ex is not OperationCanceledException || !ct.IsCancellationRequested)
        {
            _logger.LogError(ex, "Scheduled task {Task} failed.", taskName);

            // Update LastRunUtc anyway so it doesn't get stuck in an infinite retry loop
            entry.LastRunUtc = DateTime.UtcNow;
        }
    }
}
