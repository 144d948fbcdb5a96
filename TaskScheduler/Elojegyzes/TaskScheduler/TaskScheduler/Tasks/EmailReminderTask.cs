/*
 * Sends today's reminder emails one at a time. It reads the ids of Email rows whose SendDatum
 * falls on the local current date, hands each id to EmailService with up to three attempts and
 * exponential backoff, and pauses 500 ms between ids. A failure on one id is logged and counted
 * while the loop moves on. Cancellation stops the loop and propagates to the caller.
 */
using Elojegyzes.Bll;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Microsoft.Extensions.Logging;
using TaskScheduler;

namespace Elojegyzes.TaskScheduler.TaskScheduler.Tasks;

public class EmailReminderTask : IScheduledTask
{
    private readonly ILogger<EmailReminderTask> _logger;
    private readonly EloDbContext db;
    private readonly EmailService emailService;


    public EmailReminderTask(ILogger<EmailReminderTask> logger, EloDbContext db, EmailService emailService)
    {
        _logger = logger;
        this.db = db;
        this.emailService = emailService;
    }

    public async Task ExecuteAsync(CancellationToken cancellationToken)
    {
        _logger.LogInformation("EmailReminderTask started.");

        // Only the ids are loaded up front. The date comparison uses DateTime.Today, which is the
        // host's local date, so the day boundary follows the host's time zone.
        var idList = db.Email
            .Where(w => w.SendDatum.Value.Date == DateTime.Today)
            .Select(s => s.Id)
            .ToList();

        _logger.LogInformation("Found {Count} emails to send.", idList.Count);

        int successCount = 0, failCount = 0;

        foreach (int id in idList)
        {
            // This check runs between emails, so a shutdown ends the run with a logged partial
            // count instead of starting another send.
            if (cancellationToken.IsCancellationRequested)
            {
                _logger.LogWarning("Email task cancelled. Sent {Success}/{Total} emails.", successCount, idList.Count);
                break;
            }

            try
            {
                await SendWithRetryAsync(id, cancellationToken);
                successCount++;
                _logger.LogInformation("Email {Id} sent successfully.", id);
            }
            catch (OperationCanceledException)
            {
              
                    _logger.LogWarning("Email {Id} cancelled.", id);

                throw;
            }
            catch(Exception ex)
            {
                failCount++;
                _logger.LogError(ex, "Failed to send email {Id}. Continuing with next.", id);
            }

            // Rate limit delay with cancellation support
            await Task.Delay(500, cancellationToken);
        }

        _logger.LogInformation(
            "EmailReminderTask completed. Success: {Success}, Failed: {Failed}, Total: {Total}",
            successCount, failCount, idList.Count);
    }

    /// <summary>
    /// If attempt 1 fails it waits 2 s, and if attempt 2 fails it waits 4 s. When the last attempt
    /// fails the filter no longer matches, so that exception reaches ExecuteAsync and is counted
    /// there as a failure.
    /// </summary>
    private async Task SendWithRetryAsync(decimal id, CancellationToken cancellationToken, int maxRetries = 3)
    {
        for (int attempt = 1; attempt <= maxRetries; attempt++)
        {
            try
            {
                await emailService.MailSendForIdAsync(id, cancellationToken);
                break;
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception ex) when (attempt < maxRetries)
            {
                var delay = TimeSpan.FromSeconds(Math.Pow(2, attempt));
                _logger.LogWarning(ex,
                    "Email {Id} attempt {Attempt} failed. Retrying in {Delay}s...",
                    id, attempt, delay.TotalSeconds);
                await Task.Delay(delay, cancellationToken);
            }
        }
    }
}
