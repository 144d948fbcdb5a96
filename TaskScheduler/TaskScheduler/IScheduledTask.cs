/*
 * This is the contract every scheduled job implements; the scheduler resolves the job and awaits
 * ExecuteAsync.
 */
namespace TaskScheduler;

public interface IScheduledTask
{
    Task ExecuteAsync(CancellationToken cancellationToken);
}
