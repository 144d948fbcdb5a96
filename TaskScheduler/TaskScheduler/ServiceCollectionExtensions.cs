/*
 * Registers the scheduler as a hosted service. It also registers each task as a scoped service
 * plus a singleton ScheduledTaskEntry that describes its schedule, and the scheduler receives
 * every entry through dependency injection. Registering the same task type twice produces two
 * entries, and each of them is scheduled.
 */
using Cronos;
using Microsoft.Extensions.DependencyInjection;

namespace TaskScheduler;

public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddTaskScheduler(this IServiceCollection services)
    {
        services.AddHostedService<TaskSchedulerService>();
        return services;
    }

    public static IServiceCollection AddScheduledTask<TTask>(
        this IServiceCollection services,
        TimeSpan interval,
        bool runOnStartup = false) where TTask : class, IScheduledTask
    {
        services.AddScoped<TTask>();
        services.AddSingleton(new ScheduledTaskEntry
        {
            TaskType = typeof(TTask),
            Interval = interval,
            RunOnStartup = runOnStartup
        });
        return services;
    }

    public static IServiceCollection AddScheduledTask<TTask>(
        this IServiceCollection services,
        string cronExpression,
        bool runOnStartup = false) where TTask : class, IScheduledTask
    {
        // Validate cron expression at registration time
        CronExpression.Parse(cronExpression);

        services.AddScoped<TTask>();
        services.AddSingleton(new ScheduledTaskEntry
        {
            TaskType = typeof(TTask),
            CronExpression = cronExpression,
            RunOnStartup = runOnStartup
        });
        return services;
    }
}
