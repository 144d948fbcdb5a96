using System.Collections.Concurrent;
using Elojegyzes.Bll;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.PostgresStandIn;
using Elojegyzes.TaskScheduler.TaskScheduler.Tasks;
using Microsoft.AspNetCore.Hosting;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Npgsql;

namespace Elojegyzes.Tests;

/// <summary>
/// The program (Development settings: MailSettings at the SMTP stand-in on localhost:587, which the test
/// command starts) on a database of its own, <c>&lt;ELOJEGYZES_WEBTEST_DB's database&gt;_mail</c>, dropped
/// first; the log lines of the program are kept for the tests to read.
/// </summary>
public class MailWebFactory : WebFactory, IAsyncLifetime
{
    /// <summary>
    /// Same server as ConnectionString, with "_mail" appended to the database name, so this outbox
    /// is kept apart from the other factories' databases.
    /// </summary>
    public static readonly string MailConnectionString = new NpgsqlConnectionStringBuilder(ConnectionString)
    {
        Database = new NpgsqlConnectionStringBuilder(ConnectionString).Database + "_mail"
    }.ConnectionString;

    /// <summary>
    /// Filled from whatever thread the program logs on, hence a concurrent queue. Entries are never
    /// removed, so tests filter by category and message.
    /// </summary>
    public readonly ConcurrentQueue<(string Category, LogLevel Level, string Message)> Log = new();

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        base.ConfigureWebHost(builder);
        builder.UseSetting("ConnectionStrings:DefaultConnection", MailConnectionString);
        builder.UseSetting("ConnectionStrings:LogConnection", MailConnectionString);
        builder.UseSetting("DbLogger:ConnectionString", MailConnectionString);
        // AddProvider adds to the program's own logging providers rather than replacing them.
        builder.ConfigureLogging(l => l.AddProvider(new KeptLog(Log)));
    }

    /// <summary>
    /// Drops the mail database, then reads Services so the host starts after the drop and before
    /// any test.
    /// </summary>
    public new async Task InitializeAsync()
    {
        using var db = new EloDbContext(new DbContextOptionsBuilder<EloDbContext>().UsePostgresStandIn(MailConnectionString).Options as DbContextOptions<EloDbContext>);
        await db.Database.EnsureDeletedAsync();
        _ = Services;
    }

    Task IAsyncLifetime.DisposeAsync() => Task.CompletedTask;

    /// <summary>
    /// Every logger reports every level as enabled and keeps each formatted message with its
    /// category; BeginScope returns null, so scopes add nothing.
    /// </summary>
    sealed class KeptLog(ConcurrentQueue<(string, LogLevel, string)> kept) : ILoggerProvider
    {
        public ILogger CreateLogger(string category) => new Logger(category, kept);
        public void Dispose() { }

        sealed class Logger(string category, ConcurrentQueue<(string, LogLevel, string)> kept) : ILogger
        {
            public IDisposable BeginScope<TState>(TState state) => null;
            public bool IsEnabled(LogLevel level) => true;
            /// <summary>
            /// Only the formatted text is stored; the exception passed in is not kept on its own.
            /// </summary>
            public void Log<TState>(LogLevel level, EventId id, TState state, Exception ex, Func<TState, Exception, string> format) =>
                kept.Enqueue((category, level, format(state, ex)));
        }
    }
}

/// <summary>
/// The tests share one MailWebFactory and its outbox, so each starts by replacing the outbox's
/// contents.
/// </summary>
public class EmailReminderTests(MailWebFactory web) : IClassFixture<MailWebFactory>
{
    /// <summary>Where the SMTP stand-in keeps what it receives (stubs/smtp/start.sh).</summary>
    static readonly string MailDir = Path.Combine(Environment.GetEnvironmentVariable("ELOJEGYZES_SMTP_DIR") ?? "/tmp/elojegyzes-smtp-587", "mail");

    /// <summary>The messages the stand-in kept whose subject carries the given mark.</summary>
    static List<string> Received(string mark) =>
        Directory.GetFiles(MailDir, "*.eml").Select(File.ReadAllText).Where(m => m.Contains(mark)).ToList();

    /// <summary>Empties the outbox, then stores the given mails; returns their ids.</summary>
    async Task<int[]> OutboxAsync(params Email[] mails)
    {
        using var scope = web.Services.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<EloDbContext>();
        // EmailCc and EmailAttach rows point at an Email through FI_email, so they are emptied
        // before Email; ExecuteDeleteAsync deletes in the database without loading rows.
        await db.EmailCc.ExecuteDeleteAsync();
        await db.EmailAttach.ExecuteDeleteAsync();
        await db.Email.ExecuteDeleteAsync();
        db.Email.AddRange(mails);
        await db.SaveChangesAsync();
        // The ids are those SaveChanges filled in, in the order the mails were given.
        return mails.Select(m => m.Id).ToArray();
    }

    /// <summary>A scheduled run: the task as the program's scheduler resolves it, in a scope of its own.</summary>
    async Task RunReminderTaskAsync()
    {
        using var scope = web.Services.CreateScope();
        await scope.ServiceProvider.GetRequiredService<EmailReminderTask>().ExecuteAsync(CancellationToken.None);
    }

    /// <summary>
    /// Kuldes "I" marks a mail still to be sent; the tests expect a sent mail to end with "N".
    /// </summary>
    static Email Mail(string to, string subject, DateTime sendDatum) =>
        new() { EmailCim = to, Subject = subject, Body = "<p>" + subject + "</p>", SendDatum = sendDatum, Datum = DateTime.Now, Kuldes = "I" };

    [Fact]
    public async Task TheReminderTaskSendsTodaysMailsOnceAndNotTomorrows()
    {
        string mark = Guid.NewGuid().ToString("N");
        // Three mails dated today at 6, 7 and 8 o'clock and one dated tomorrow at 6. The last of
        // today's ends with a stray semicolon, which must not turn into an empty recipient.
        int[] ids = await OutboxAsync(
            Mail("kovacs.anna@example.hu", $"Ma A {mark}", DateTime.Today.AddHours(6)),
            Mail("nagy.bela@example.hu;szabo.cecil@example.hu", $"Ma B {mark}", DateTime.Today.AddHours(7)),
            Mail("toth.dora@example.hu", $"Holnap C {mark}", DateTime.Today.AddDays(1).AddHours(6)),
            Mail("kiss.dani@example.hu;toth.dora@example.hu;", $"Ma D {mark}", DateTime.Today.AddHours(8)));
        using (var scope = web.Services.CreateScope())
        {
            var db = scope.ServiceProvider.GetRequiredService<EloDbContext>();
            // The CC and the attachment are tied to the first mail by the id it got when the
            // outbox was stored.
            db.EmailCc.Add(new EmailCc { FI_email = ids[0], CcEmail = "hozzatartozo@example.hu" });
            db.EmailAttach.Add(new EmailAttach { FI_email = ids[0], Attach_File = @"D:\in\idopont.txt", Szoveg = "Holnap 9:00"u8.ToArray() });
            await db.SaveChangesAsync();
        }

        await RunReminderTaskAsync();

        // The first mail's envelope lists its CC after the To address, and its attachment bytes
        // appear base64-encoded in the message.
        string a = Assert.Single(Received($"Ma A {mark}"));
        Assert.Contains("X-Envelope-To: <kovacs.anna@example.hu>, <hozzatartozo@example.hu>", a);
        Assert.Contains("Content-Disposition: attachment", a);
        Assert.Contains(Convert.ToBase64String("Holnap 9:00"u8.ToArray()), a);
        string b = Assert.Single(Received($"Ma B {mark}"));
        Assert.Contains("X-Envelope-To: <nagy.bela@example.hu>, <szabo.cecil@example.hu>", b);
        Assert.Empty(Received($"Holnap C {mark}"));
        Assert.Contains("X-Envelope-To: <kiss.dani@example.hu>, <toth.dora@example.hu>", Assert.Single(Received($"Ma D {mark}")));

        using (var scope = web.Services.CreateScope())
        {
            var rows = await scope.ServiceProvider.GetRequiredService<EloDbContext>().Email.OrderBy(e => e.Id).ToListAsync();
            // Ordered by id: today's three are "N" after the run; tomorrow's stays "I" with its
            // SendDatum unchanged.
            Assert.Equal(new[] { "N", "N", "I", "N" }, rows.Select(r => r.Kuldes));
            Assert.Equal(DateTime.Today.AddDays(1).AddHours(6), rows[2].SendDatum);
        }
    }

    [Fact]
    public async Task AMailThatFailsIsTriedThreeTimesAndTheNextOneStillGoes()
    {
        string mark = Guid.NewGuid().ToString("N");
        // The first address has no @, so sending it fails; the second mail, due at the same time,
        // must still go.
        int[] ids = await OutboxAsync(
            Mail("kiss.elemer.example.hu", $"Rossz cim {mark}", DateTime.Today.AddHours(6)),
            Mail("szabo.cecil@example.hu", $"Jo cim {mark}", DateTime.Today.AddHours(6)));

        await RunReminderTaskAsync();

        var task = web.Log.Where(l => l.Category == typeof(EmailReminderTask).FullName).ToList();
        // The failing mail is tried three times: two warnings with waits of 2 and 4 seconds, then
        // one error. The test therefore takes about six seconds, and the row keeps Kuldes "I".
        Assert.Equal(new[] { $"Email {ids[0]} attempt 1 failed. Retrying in 2s...", $"Email {ids[0]} attempt 2 failed. Retrying in 4s..." },
            task.Where(l => l.Level == LogLevel.Warning && l.Message.StartsWith($"Email {ids[0]} ")).Select(l => l.Message));
        Assert.Contains(task, l => l.Level == LogLevel.Error && l.Message == $"Failed to send email {ids[0]}. Continuing with next.");
        Assert.Empty(Received($"Rossz cim {mark}"));
        Assert.Single(Received($"Jo cim {mark}"));
        using var scope = web.Services.CreateScope();
        Assert.Equal("I", (await scope.ServiceProvider.GetRequiredService<EloDbContext>().Email.FindAsync(ids[0])).Kuldes);
    }

    /// <summary>The stand-in takes 100 recipients a message and refuses the rest (452).</summary>
    [Fact]
    public async Task ABatchSendMarksAMailWithRefusedRecipientsTriedAndGoesOnWithTheNextOne()
    {
        string mark = Guid.NewGuid().ToString("N");
        await OutboxAsync(
            Mail(string.Join(";", Enumerable.Range(1, 102).Select(i => $"tag{i}@example.hu")), $"Korlevel {mark}", DateTime.Today.AddHours(6)),
            Mail("szabo.cecil@example.hu", $"Utana {mark}", DateTime.Today.AddHours(6)));

        // MailSendFor is called directly and synchronously here, not through the reminder task.
        using (var scope = web.Services.CreateScope())
            scope.ServiceProvider.GetRequiredService<EmailService>().MailSendFor();

        Assert.DoesNotContain("<tag101@example.hu>", Assert.Single(Received($"Korlevel {mark}")));
        Assert.Single(Received($"Utana {mark}"));
        using var read = web.Services.CreateScope();
        // The batch mail's Kuldes ends as "x" and the next mail's as "N", in id order.
        Assert.Equal(new[] { "x", "N" }, await read.ServiceProvider.GetRequiredService<EloDbContext>().Email.OrderBy(e => e.Id).Select(e => e.Kuldes).ToListAsync());
    }
}
