/*
 * Runs the program on its own database with every log message kept, and drives card payment
 * through api/Payment against a separate payment service reached over HTTP. Each test signs in a
 * new staff member with a unit and takes the antiforgery token from the home page. It then starts
 * the fixed 15000 HUF payment and acts as the service, following its return redirect or fetching a
 * paid IPN from it. Signatures are Base64 HMAC-SHA384 of the exact body text, keyed by the
 * merchant secret of the payment's currency. The kept log lets a test check what the program
 * recorded for an order.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Net.Http.Json;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models.Payment;
using Elojegyzes.PostgresStandIn;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Npgsql;

namespace Elojegyzes.Tests;

/// <summary>
/// The program on a database of its own (the name of ELOJEGYZES_WEBTEST_DB's database
/// with "_payment" after it, dropped first), with its log messages kept. Card payment goes to the
/// SimplePay stand-in that stubs/SimplePay/start.sh starts (the Development settings point at it).
/// </summary>
public class PaymentFactory : WebApplicationFactory<Elojegyzes.Web.Program>, IAsyncLifetime
{
    /// <summary>
    /// The shared test database's name with "_payment" appended, so the payment rows never mix with
    /// those of other test classes.
    /// </summary>
    public static readonly string ConnectionString = new NpgsqlConnectionStringBuilder(WebFactory.ConnectionString)
    {
        Database = new NpgsqlConnectionStringBuilder(WebFactory.ConnectionString).Database + "_payment"
    }.ConnectionString;

    /// <summary>
    /// A concurrent queue, because messages are logged from request threads while a test reads the
    /// queue.
    /// </summary>
    public readonly ConcurrentQueue<string> Log = new();

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        // The Development settings hold the payment service address, merchants and keys that the
        // tests rely on.
        builder.UseEnvironment("Development");
        builder.UseSetting("Database:Provider", "PostgresStandIn");
        builder.UseSetting("ConnectionStrings:DefaultConnection", ConnectionString);
        builder.UseSetting("ConnectionStrings:LogConnection", ConnectionString);
        // Every logger writes its formatted message into Log, so a test can search the messages
        // for an order reference.
        builder.ConfigureLogging(l => l.AddProvider(new KeptLog(Log)));
    }

    public async Task InitializeAsync()
    {
        // Built outside the host so that the drop runs before startup; reading Services afterwards
        // starts the host on the dropped database.
        using var db = new EloDbContext(new DbContextOptionsBuilder<EloDbContext>().UsePostgresStandIn(ConnectionString).Options as DbContextOptions<EloDbContext>);
        await db.Database.EnsureDeletedAsync();
        _ = Services;
    }

    Task IAsyncLifetime.DisposeAsync() => Task.CompletedTask;

    /// <summary>
    /// One object is both the provider and the logger for every category; scopes are ignored, and
    /// each call keeps only the formatter's text.
    /// </summary>
    sealed class KeptLog(ConcurrentQueue<string> log) : ILoggerProvider, ILogger
    {
        public ILogger CreateLogger(string categoryName) => this;
        public IDisposable BeginScope<TState>(TState state) => null;
        public bool IsEnabled(LogLevel logLevel) => true;
        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter) =>
            log.Enqueue(formatter(state, exception));
        public void Dispose() { }
    }
}

/// <summary>
/// Card payment through api/Payment against the SimplePay stand-in — start (signed in,
/// antiforgery), the browser's return (signature checked; unpaid ends on the Payment page) and the
/// IPN (signature checked, signed answer).
/// </summary>
public class PaymentTests(PaymentFactory web) : IClassFixture<PaymentFactory>
{
    /// <summary>
    /// Read from the running host, so the keys, merchants and API URL are the ones the program
    /// itself uses.
    /// </summary>
    SimplePayConfig Config => web.Services.GetRequiredService<SimplePayConfig>();
    static readonly HttpClient StandIn = new(new HttpClientHandler { AllowAutoRedirect = false });

    /// <summary>
    /// Reads the hidden antiforgery field's value; a page without one gives an empty string.
    /// </summary>
    static string Token(string html) =>
        Regex.Match(html, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;

    /// <summary>
    /// The antiforgery token is appended as a form field after the given fields.
    /// </summary>
    static FormUrlEncodedContent Form(string token, params (string, string)[] fields) =>
        new(fields.Append(("__RequestVerificationToken", token)).Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)));

    /// <summary>
    /// The same scheme the program checks: HMAC-SHA384 over the UTF-8 body, Base64-encoded.
    /// </summary>
    static string Sign(string key, string body) =>
        Convert.ToBase64String(HMACSHA384.HashData(Encoding.UTF8.GetBytes(key), Encoding.UTF8.GetBytes(body)));

    /// <summary>A staff member with a unit signs in; returns the browser and the home page's token.</summary>
    async Task<(HttpClient Browser, string Token)> SignInAsync(string user)
    {
        // Each test passes its own user name because the class's tests share one database; a
        // duplicate name would make CreateAsync fail and the assertion stop the test.
        using (var scope = web.Services.CreateScope())
        {
            var users = scope.ServiceProvider.GetRequiredService<UserManager<Felhasznalo>>();
            var db = scope.ServiceProvider.GetRequiredService<EloDbContext>();
            Assert.True((await users.CreateAsync(new Felhasznalo { UserName = user, Email = user + "@localhost", Nev = user }, WebSignInTests.Password)).Succeeded);
            var unit = new EGYSEG { BELSOKOD = user, EGYSEGNEV = "Pénztár " + user, AKTIVEGYSEG = "I" };
            var staff = new KEZELO { BELEPOKOD = user, KEZELONEV = "Pénztáros " + user, AKTIVKEZELO = "I", MODDATUM = DateTime.Now };
            db.AddRange(unit, staff);
            // Saved first so that the unit and the staff member get their generated ids, which the
            // link row below needs.
            await db.SaveChangesAsync();
            db.Add(new EGYSKEZEL { IF_KEZELO = staff.ID_KEZELO, IF_EGYSEG = unit.ID_EGYSEG });
            await db.SaveChangesAsync();
        }
        var browser = web.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false, HandleCookies = true });
        string login = await browser.GetStringAsync("/Identity/Account/Login");
        var signIn = await browser.PostAsync("/Identity/Account/Login", Form(Token(login), ("Input.UserName", user), ("Input.Password", WebSignInTests.Password)));
        // After a good sign-in the login answer redirects to the unit choice page, whose first
        // Egyseg value is this user's only unit.
        string choice = await browser.GetStringAsync(signIn.Headers.Location);
        string unitId = Regex.Match(choice, "name=\"Egyseg\" value=\"([^\"]+)\"").Groups[1].Value;
        var chosen = await browser.PostAsync("/Login/LoginKezeloEgysegBox", Form(Token(choice), ("Egyseg", unitId)));
        Assert.Equal("/", chosen.Headers.Location.OriginalString);
        // API calls use the token from the home page after sign-in, because an antiforgery token
        // is bound to the signed-in user.
        return (browser, Token(await browser.GetStringAsync("/")));
    }

    static async Task<HttpResponseMessage> Start(HttpClient browser, string token, object payment)
    {
        var request = new HttpRequestMessage(HttpMethod.Post, "/api/payment/start") { Content = JsonContent.Create(payment) };
        // A null token leaves the header out, which the first test uses to get 400.
        if (token != null) request.Headers.Add("RequestVerificationToken", token);
        return await browser.SendAsync(request);
    }

    /// <summary>
    /// The total matches the items: 12000 × 1 + 3000 × 1 = 15000 HUF.
    /// </summary>
    static readonly object Vizsgalat = new
    {
        currency = "HUF",
        total = 15000,
        customerEmail = "kovacs.anna@example.hu",
        customerName = "Kovács Anna",
        billingName = "Kovács Anna",
        billingCountry = "HU",
        billingCity = "Budapest",
        billingZip = "1111",
        billingAddress = "Fő utca 1.",
        items = new[]
        {
            new { productId = "U01", name = "Üzemorvosi vizsgálat", description = "alkalmassági", quantity = 1, price = 12000, tax = 0 },
            new { productId = "L02", name = "Vérkép", description = "labor", quantity = 1, price = 3000, tax = 0 }
        }
    };

    async Task<JsonElement> StartedAsync(HttpClient browser, string token)
    {
        var answer = await Start(browser, token, Vizsgalat);
        Assert.Equal(HttpStatusCode.OK, answer.StatusCode);
        var started = await answer.Content.ReadFromJsonAsync<JsonElement>();
        // The whole JSON goes into the failure message, so a refused start shows the program's
        // reason.
        Assert.True(started.GetProperty("success").GetBoolean(), started.ToString());
        return started;
    }

    [Fact]
    public async Task StartGetsTheStandInsSignedReplyAndThePaymentStaysUnpaid()
    {
        var (browser, token) = await SignInAsync("kartya1");

        Assert.Equal(HttpStatusCode.BadRequest, (await Start(browser, null, Vizsgalat)).StatusCode);

        var started = await StartedAsync(browser, token);
        long id = started.GetProperty("transactionId").GetInt64();
        string paymentUrl = started.GetProperty("paymentUrl").GetString();
        Assert.StartsWith("ORDER_", started.GetProperty("orderRef").GetString());
        // The payment URL is the service's API URL, then /pay/, then the transaction id the
        // service returned.
        Assert.Equal($"{Config.GetApiUrl()}/pay/{id}", paymentUrl);
        string page = await StandIn.GetStringAsync(paymentUrl);
        Assert.Contains($"Order {started.GetProperty("orderRef").GetString()}, transaction {id}: 15000 HUF", page);
        // Starting alone leaves the transaction in INIT.
        Assert.Contains("Status: INIT.", page);
    }

    [Fact]
    public async Task ReturnWithABadSignatureIsRefusedAndAnUnpaidReturnShowsThePaymentPage()
    {
        var (browser, token) = await SignInAsync("kartya2");
        var started = await StartedAsync(browser, token);
        string orderRef = started.GetProperty("orderRef").GetString();

        // The stand-in's payment page sends the browser back unpaid: ?r=<Base64 JSON>&s=<signature>.
        var back = await StandIn.GetAsync(started.GetProperty("paymentUrl").GetString() + "/back");
        Uri returnUrl = back.Headers.Location;
        Assert.Equal("/api/payment/back", returnUrl.AbsolutePath);
        // r and s are taken raw, still URL-escaped, so r is unescaped before it is Base64-decoded.
        string r = Regex.Match(returnUrl.Query, "r=([^&]+)").Groups[1].Value;
        string s = Regex.Match(returnUrl.Query, "s=([^&]+)").Groups[1].Value;

        // The forged r is the real return JSON with CANCEL turned into SUCCESS and re-encoded;
        // kept with the real s it must fail the check, just as the wrong s does with the real r.
        var forged = Convert.ToBase64String(Encoding.UTF8.GetBytes(
            Encoding.UTF8.GetString(Convert.FromBase64String(Uri.UnescapeDataString(r))).Replace("CANCEL", "SUCCESS")));
        foreach (string query in new[] { $"r={r}&s=bm90IHRoZSBzaWduYXR1cmU%3D", $"r={Uri.EscapeDataString(forged)}&s={s}" })
        {
            var refused = await browser.GetAsync("/api/payment/back?" + query);
            Assert.Equal(HttpStatusCode.BadRequest, refused.StatusCode);
            Assert.Equal("Invalid signature", await refused.Content.ReadAsStringAsync());
        }

        // The untouched return passes the check and, being unpaid, redirects to the Payment page
        // with status=failure and the order reference.
        var unpaid = await browser.GetAsync(returnUrl.PathAndQuery);
        Assert.Equal(HttpStatusCode.Redirect, unpaid.StatusCode);
        Assert.Equal($"/Payment?status=failure&orderRef={orderRef}", unpaid.Headers.Location.OriginalString);
        string failure = await browser.GetStringAsync(unpaid.Headers.Location);
        Assert.Contains("A fizetés nem sikerült.", failure);
        Assert.Contains(orderRef, failure);
    }

    [Fact]
    public async Task PaidIpnIsVerifiedRecordedAndAnsweredSigned()
    {
        var (browser, token) = await SignInAsync("kartya3");
        var started = await StartedAsync(browser, token);
        long id = started.GetProperty("transactionId").GetInt64();
        string orderRef = started.GetProperty("orderRef").GetString();

        // The test's own call makes the stand-in report the payment paid and produce its IPN.
        var paid = await (await StandIn.PostAsync($"{Config.GetApiUrl()}/standin/pay/{id}", null)).Content.ReadFromJsonAsync<JsonElement>();
        string ipn = paid.GetProperty("ipn").GetString();

        // A separate client without the browser's cookies, because the IPN comes from the service,
        // not from the signed-in user.
        var ipnClient = web.CreateClient();
        async Task<HttpResponseMessage> PostIpn(string signature)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, "/api/payment/ipn") { Content = new StringContent(ipn, Encoding.UTF8, "application/json") };
            request.Headers.Add("Signature", signature);
            return await ipnClient.SendAsync(request);
        }

        // The EUR key gives a wrong signature for a HUF payment: 400, and no log line names the
        // order, so nothing was recorded for it.
        var wrong = await PostIpn(Sign(Config.EUR_SECRET_KEY, ipn));
        Assert.Equal(HttpStatusCode.BadRequest, wrong.StatusCode);
        Assert.DoesNotContain(web.Log, m => m.Contains(orderRef));

        // The service's own signature is accepted; the reply is signed with the HUF secret in its
        // Signature header and repeats the transaction id, order reference and HUF merchant.
        var answer = await PostIpn(paid.GetProperty("signature").GetString());
        Assert.Equal(HttpStatusCode.OK, answer.StatusCode);
        string reply = await answer.Content.ReadAsStringAsync();
        Assert.Equal(Sign(Config.HUF_SECRET_KEY, reply), answer.Headers.GetValues("Signature").Single());
        var confirmed = JsonDocument.Parse(reply).RootElement;
        Assert.Equal(id, confirmed.GetProperty("transactionId").GetInt64());
        Assert.Equal(orderRef, confirmed.GetProperty("orderRef").GetString());
        Assert.Equal(Config.HUF_MERCHANT, confirmed.GetProperty("merchant").GetString());
        // The FINISHED line shows the IPN's status was recorded for this order and transaction,
        // not only answered.
        Assert.Contains(web.Log, m => m.Contains($"order {orderRef}, transaction {id}") && m.EndsWith("status FINISHED"));
    }
}
