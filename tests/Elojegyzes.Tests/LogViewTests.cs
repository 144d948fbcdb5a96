/*
 * Integration tests that act in the running program through a signed-in browser client and then
 * look for the rows those actions left on the log pages. Each HTTP test creates its own staff
 * member with Rights, signs in with a unit and causes one event: a sign-in, a failing post or a
 * denied page. It then scrapes a row id out of the list page's HTML and posts it to that page's
 * Reszlet handler to check the detail view. The last test skips HTTP and builds an EloDbContext
 * whose command interceptor writes to a log database that does not exist.
 */
using System.Net;
using System.Text.RegularExpressions;
using Elojegyzes.Data;
using Elojegyzes.PostgresStandIn;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Session;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;

namespace Elojegyzes.Tests;

/// <summary>
/// The audit log (Administrator/DbLogView), the exception log (ErrorLogView), the Error
/// table that the database logger fills (ErrorView) and LOGTABLE (LogTable), lists and details.
/// </summary>
[Collection("web")]
public class LogViewTests(WebFactory web) : IClassFixture<WebFactory>
{
    /// <summary>
    /// Every HTTP test grants this same set; EgysegKarbList is not in it, and the third test relies
    /// on that to produce its missing-right row.
    /// </summary>
    static readonly string[] Rights = ["DbLogView", "ErrorLogView", "ErrorView", "LogTableView", "egyseglistteszt"];

    [Fact]
    public async Task ASignInAppearsInTheAuditLogListAndItsDetail()
    {
        decimal unit = await web.StaffAsync("naplozo", "Naplózó egység", Rights);
        var browser = web.Browser();
        await WebSignInTests.SignInWithUnit(browser, "naplozo", unit);

        string list = await browser.GetStringAsync("/Administrator/DbLogView");
        // Four adjacent cells must match: a numeric id (captured), a cell of any text, the user
        // name and the message. Passing the page as the assertion message prints it when no row
        // matches.
        var row = Regex.Match(list, @"<td>(\d+)</td>\s*<td>[^<]*</td>\s*<td>naplozo</td>\s*<td>Sikeres belépés</td>");
        Assert.True(row.Success, list);
        var detail = await WebSignInTests.PostForm(browser, "/Administrator/DbLogView?handler=Reszlet", list, ("id", row.Groups[1].Value));
        string html = await detail.Content.ReadAsStringAsync();
        Assert.Contains("<dd>Sikeres belépés</dd>", html);
        Assert.Contains("<dd>naplozo</dd>", html);
        Assert.Contains("SELECT", html); // the command the sign-in marked
    }

    [Fact]
    public async Task AnErrorAppearsInTheErrorLogAndTheDatabaseLoggersErrorTable()
    {
        decimal unit = await web.StaffAsync("hibazo", "Hibázó egység", Rights);
        var browser = web.Browser();
        await WebSignInTests.SignInWithUnit(browser, "hibazo", unit);
        string units = await browser.GetStringAsync("/Admin/EgysegList");

        // A page post that throws: the program's error middleware writes ErrorLog and shows its number.
        var failed = await WebSignInTests.PostForm(browser, "/Admin/EgysegList?handler=GetDetails", units, ("egyseg", "nem-szam"));
        // The form post is answered with a redirect to /Error rather than an error status, and the
        // number that page shows in strong tags is the ErrorLog row id posted to the detail
        // handler below.
        Assert.Equal("/Error", failed.Headers.Location.OriginalString);
        string number = Regex.Match(await browser.GetStringAsync("/Error"), @"<strong>(\d+)</strong>").Groups[1].Value;
        string list = await browser.GetStringAsync("/Administrator/ErrorLogView");
        // The apostrophes appear as &#x27; because the page HTML-encodes the exception message.
        Assert.Contains("The input string &#x27;nem-szam&#x27; was not in a correct format.", list);
        var detail = await WebSignInTests.PostForm(browser, "/Administrator/ErrorLogView?handler=Reszlet", list, ("id", number));
        string html = await detail.Content.ReadAsStringAsync();
        Assert.Contains("<dd>/Admin/EgysegList</dd>", html);
        Assert.Contains("EgysegListModel.OnPostGetDetails", html);

        // The same from script: the session middleware logs it as an error, which the database logger writes into Error.
        var request = new HttpRequestMessage(HttpMethod.Post, "/Admin/EgysegList?handler=GetDetails")
        {
            Content = new FormUrlEncodedContent(new Dictionary<string, string> { ["egyseg"] = "x", ["__RequestVerificationToken"] = WebSignInTests.Token(units) })
        };
        // This header is the only difference from the form post above, and with it the test
        // expects a 500 status instead of a redirect.
        request.Headers.Add("X-Requested-With", "XMLHttpRequest");
        Assert.Equal(HttpStatusCode.InternalServerError, (await browser.SendAsync(request)).StatusCode);
        Assert.Contains("SessionValidationMiddleware kiv", await browser.GetStringAsync("/Administrator/ErrorView"));
    }

    [Fact]
    public async Task AMissingRightAppearsInLogTableWithTheStaffName()
    {
        decimal unit = await web.StaffAsync("jogkereso", "Jogkereső egység", Rights);
        var browser = web.Browser();
        await WebSignInTests.SignInWithUnit(browser, "jogkereso", unit);
        // The denial shows up only as a redirect; the logged detail names the missing right.
        Assert.Equal(HttpStatusCode.Redirect, (await browser.GetAsync("/Admin/EgysegKarbList")).StatusCode);

        string list = await browser.GetStringAsync("/Administrator/LogTable");
        // The third cell holds the staff member's display name, not the user name used to sign in.
        var row = Regex.Match(list, @"<td>(\d+)</td>\s*<td>[^<]*</td>\s*<td>Teszt jogkereso</td>\s*<td>Hiányzó jog</td>");
        Assert.True(row.Success, list);
        var detail = await WebSignInTests.PostForm(browser, "/Administrator/LogTable?handler=Reszlet", list, ("id", row.Groups[1].Value));
        string html = await detail.Content.ReadAsStringAsync();
        Assert.Contains("Teszt jogkereso</dd>", html);
        Assert.Contains("(Hiányzó jog(ok): EgysegKarbList)", html);
    }

    [Fact]
    public async Task AMarkedSelectWhoseAuditRowCannotBeWrittenFailsInsteadOfAnsweringNoRows()
    {
        // The session is built straight from the store, so no cookie or request is involved; the
        // LogValue entry set next is what the interceptor reads through the HttpContextAccessor.
        var session = web.Services.GetRequiredService<ISessionStore>()
            .Create(Guid.NewGuid().ToString(), TimeSpan.FromMinutes(1), TimeSpan.FromMinutes(1), () => true, true);
        session.SetString("LogValue", "Felhasznalo|RootAdmin");
        var http = new DefaultHttpContext();
        http.Features.Set<ISessionFeature>(new SessionFeature { Session = session });
        // The audit log's database does not exist, so writing the row fails.
        var noLog = new NpgsqlConnectionStringBuilder(WebFactory.ConnectionString);
        // Appending the suffix keeps the server and credentials but names a database that was
        // never created.
        noLog.Database += "_nincs_naplo";
        var log = new PooledDbContextFactory<LogDbContext>((DbContextOptions<LogDbContext>)new DbContextOptionsBuilder<LogDbContext>().UsePostgresStandIn(noLog.ConnectionString).Options);
        using var db = new EloDbContext((DbContextOptions<EloDbContext>)new DbContextOptionsBuilder<EloDbContext>().UsePostgresStandIn(WebFactory.ConnectionString)
            .AddInterceptors(new DbCommandInterceptorToDb(log, new HttpContextAccessor { HttpContext = http })).Options);

        // ThrowsAnyAsync accepts any exception type, so the test holds whatever error the failed
        // log write raises; what it rules out is the query returning an empty list.
        await Assert.ThrowsAnyAsync<Exception>(() => db.Users.Where(u => u.UserName == "RootAdmin").ToListAsync());
    }
}
