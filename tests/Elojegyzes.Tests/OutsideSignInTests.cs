/*
 * Exercises the sign-in routes that bypass the password form: QR sign-in through the mobile API,
 * the two SSO modes of the login page against a separate provider process at the Sso address, and
 * the voice endpoint's fixed bearer token. OutsideSignInFactory runs the program on its own
 * database, dropped before the host starts, with QR and SSO sign-in switched on, and writes the
 * SSO SETUP rows a test asks for. The SSO tests call SsoSetupAsync before fetching the login page,
 * because the links they read from that page are built from those rows. Each test creates its own
 * staff member and clients; SETUP rows written by one SSO test stay in the shared database until
 * the other overwrites them.
 */
using System.Net;
using System.Net.Http.Json;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.PostgresStandIn;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;

namespace Elojegyzes.Tests;

/// <summary>
/// The program on a database of its own (the name of ELOJEGYZES_WEBTEST_DB's database
/// with "_outside" after it, dropped first), QR sign-in offered (HasQRLogin) and SSO allowed
/// (Fejleszt:SSO_login = I). The SSO provider is the stand-in that stubs/Sso/start.sh starts.
/// </summary>
public class OutsideSignInFactory : WebFactory, IAsyncLifetime
{
    /// <summary>
    /// Appends "_outside" to the base test database name, so a base database named elo gives
    /// elo_outside; the SSO test also posts this name to the provider as its db field.
    /// </summary>
    public static readonly string Database = new NpgsqlConnectionStringBuilder(ConnectionString).Database + "_outside";
    /// <summary>
    /// Same server and credentials as the base connection string, with only the database swapped.
    /// </summary>
    public static readonly string OwnConnectionString = new NpgsqlConnectionStringBuilder(ConnectionString) { Database = Database }.ConnectionString;

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        base.ConfigureWebHost(builder);
        // All three connection settings move to the own database, so the program's data, its log
        // tables and the DbLogger write there rather than to the shared test database.
        builder.UseSetting("ConnectionStrings:DefaultConnection", OwnConnectionString);
        builder.UseSetting("ConnectionStrings:LogConnection", OwnConnectionString);
        builder.UseSetting("DbLogger:ConnectionString", OwnConnectionString);
        // Turns on QR sign-in, whose start element the QR test expects on the login page, and then
        // SSO sign-in.
        builder.UseSetting("HasQRLogin", "true");
        builder.UseSetting("Fejleszt:SSO_login", "I");
    }

    /// <summary>
    /// The class lists IAsyncLifetime itself, so xUnit calls this public method, which hides the
    /// inherited one, when it sets up the fixture.
    /// </summary>
    public new async Task InitializeAsync()
    {
        // A context built outside the program's container, on the own connection string, used only
        // to drop the database before the host exists.
        using var db = new EloDbContext(new DbContextOptionsBuilder<EloDbContext>().UsePostgresStandIn(OwnConnectionString).Options as DbContextOptions<EloDbContext>);
        // Drops the database left by an earlier run so each run starts empty; EF Core simply
        // returns when there is none.
        await db.Database.EnsureDeletedAsync();
        // Reading Services builds and starts the host, so the program's startup happens only after
        // the drop.
        _ = Services;
    }

    /// <summary>Sets the SETUP rows of the SSO sign-in (mode, provider page, client, token endpoint).</summary>
    public async Task SsoSetupAsync(string mode, string url)
    {
        // The context is scoped, so it comes from a fresh scope and is released with it.
        using var scope = Services.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<EloDbContext>();
        // The five keys, spaces included, as the program looks them up; the client id is the one
        // the SSO test also posts to the provider, and the token endpoint is the provider's.
        var rows = new Dictionary<string, string>
        {
            ["SSOM_login"] = mode, ["SSOM_url"] = url, ["SSO client_id"] = "TEST_CLIENT_ID",
            ["SSO redirect_uri"] = "http://localhost/Index", ["SSO token url"] = OutsideSignInTests.Sso + "/token"
        };
        // Upsert by key: a missing row is added and an existing one overwritten, so a later call
        // with another mode replaces the earlier call's values.
        foreach (var (id, value) in rows)
        {
            var row = await db.SETUP.FindAsync(id);
            if (row == null) db.SETUP.Add(new SETUP { ID = id, C_ERTEK = value });
            else row.C_ERTEK = value;
        }
        // One save writes all five rows together.
        await db.SaveChangesAsync();
    }
}

/// <summary>
/// QR sign-in for the mobile app (api/Mobile), the SSO modes of the sign-in page against
/// the SSO stand-in, and the voice client's call with the FixedBearerToken scheme.
/// </summary>
[Collection("web")]
public class OutsideSignInTests(OutsideSignInFactory web) : IClassFixture<OutsideSignInFactory>
{
    /// <summary>
    /// Base address of the provider process, also used by the factory to build the token endpoint.
    /// </summary>
    public const string Sso = "http://localhost:5085";
    /// <summary>
    /// Redirects are not followed, so the authorize test can read the code and state from the
    /// Location header of the provider's answer.
    /// </summary>
    static readonly HttpClient Provider = new(new HttpClientHandler { AllowAutoRedirect = false });

    /// <summary>
    /// Keeps the fields in the given order and allows repeated names.
    /// </summary>
    static FormUrlEncodedContent Form(params (string, string)[] fields) =>
        new(fields.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)));

    /// <summary>
    /// HTML-decodes the first capture group of the first match, so &amp;amp; in an href becomes
    /// &amp;; when nothing matches the result is an empty string.
    /// </summary>
    static string Attribute(string html, string pattern) => WebUtility.HtmlDecode(Regex.Match(html, pattern).Groups[1].Value);

    async Task LinkSsoSubjectAsync(string user, string subject)
    {
        // Sets the staff member's SSO_ID to the subject a later SSO sign-in is resolved against;
        // SingleAsync throws unless exactly one row has the login name.
        using var scope = web.Services.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<EloDbContext>();
        (await db.KEZELO.SingleAsync(k => k.BELEPOKOD == user)).SSO_ID = subject;
        await db.SaveChangesAsync();
    }

    /// <summary>The Index → Login (SsoValvivia) hand-over of a provider's code; returns where it ends.</summary>
    static async Task<string> HandOverAsync(HttpClient browser, string code, string state = null)
    {
        // Step one: Index receives the code, and the state when one is given, and is expected to
        // redirect to the login page with ReturnUrl=SsoValvivia.
        var index = await browser.GetAsync("/Index?code=" + Uri.EscapeDataString(code) + (state == null ? "" : "&state=" + Uri.EscapeDataString(state)));
        Assert.Equal("/Identity/Account/Login?ReturnUrl=SsoValvivia", index.Headers.Location.OriginalString);
        // Step two: the login page loaded from that redirect points on to the SsoValvivia handler.
        string login = await browser.GetStringAsync(index.Headers.Location);
        Assert.Contains("url=/Identity/Account/Login?handler=SsoValvivia", login);
        // Step three: the handler's redirect target is returned; in the tests below it is the
        // unit-choice page on success and the logout page on refusal.
        return (await browser.GetAsync("/Identity/Account/Login?handler=SsoValvivia")).Headers.Location.OriginalString;
    }

    /// <summary>
    /// QR sign-in end to end: the browser obtains a code, a separate mobile client answers it with
    /// credentials, the browser polls and completes, then chooses a unit and uses a right granted
    /// to the staff member.
    /// </summary>
    [Fact]
    public async Task QrSignInCompletesIntoTheUnitChoiceWithTheStaffRights()
    {
        // Creates the staff member with the FelhToKez right and returns the unit offered on the
        // choice page.
        decimal unit = await web.StaffAsync("qrmobil", "Belgyógyászat QR", "FelhToKez");
        var browser = web.Browser();
        Assert.Contains("id=\"qr-start\"", await browser.GetStringAsync("/Identity/Account/Login"));
        // The code is issued to the browser, whose cookies later tie the completion to it.
        string code = (await (await browser.PostAsync("/api/Mobile/generate-code", null)).Content.ReadFromJsonAsync<JsonElement>()).GetProperty("code").GetString();

        // The mobile side is a second client without the browser's cookies, as a phone scanning
        // the code would be.
        var mobile = web.CreateClient();
        // Milliseconds since the Unix epoch, the unit the qrlogin timestamp is sent in.
        long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        async Task<string> QrLogin(string password, long timestamp)
        {
            var answer = await mobile.PostAsJsonAsync("/api/Mobile/qrlogin", new { code, userName = "qrmobil", password, timestamp });
            return (await answer.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("tipus").GetString();
        }
        // A wrong password is answered "wp"; the right password with a timestamp ten minutes
        // (600000 ms) old is answered "exp".
        Assert.Equal("wp", await QrLogin("rossz jelszó", now));
        Assert.Equal("exp", await QrLogin(WebSignInTests.Password, now - 10 * 60 * 1000));
        // Neither failed attempt marks the code as signed in.
        Assert.False((await browser.GetFromJsonAsync<JsonElement>("/api/Mobile/checkqrlogin/" + code)).GetProperty("success").GetBoolean());
        // An empty tipus is the accepted answer, after which the browser's poll reports success.
        Assert.Equal("", await QrLogin(WebSignInTests.Password, now));
        Assert.True((await browser.GetFromJsonAsync<JsonElement>("/api/Mobile/checkqrlogin/" + code)).GetProperty("success").GetBoolean());

        var complete = await browser.PostAsJsonAsync("/api/Mobile/completeqrlogin", new { code });
        Assert.Equal(HttpStatusCode.OK, complete.StatusCode);
        string redirect = (await complete.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("redirectUrl").GetString();
        Assert.Equal("/Login/LoginKezeloEgysegBox?userName=qrmobil", redirect);
        // Another client without the browser's cookies, completing the same code afterwards, gets
        // 400.
        Assert.Equal(HttpStatusCode.BadRequest, (await web.CreateClient().PostAsJsonAsync("/api/Mobile/completeqrlogin", new { code })).StatusCode);

        string choice = await browser.GetStringAsync(redirect);
        // Posts the unit choice with the antiforgery token taken from the choice page.
        var chosen = await WebSignInTests.PostForm(browser, "/Login/LoginKezeloEgysegBox", choice, ("Egyseg", unit.ToString()));
        // Choosing the unit sends the browser home.
        Assert.Equal("/", chosen.Headers.Location.OriginalString);
        // The session named in the sign-in's UserSession row and claim is this one: the first checked
        // page does not rewrite the sign-in cookie.
        var home = await browser.GetAsync("/");
        Assert.DoesNotContain(home.Headers.TryGetValues("Set-Cookie", out var cookies) ? cookies : Enumerable.Empty<string>(), c => c.StartsWith(".AspNetCore.Identity.Application"));
        // The FelhToKez right shows the menu link, and the page it leads to loads with 200.
        Assert.Contains("<a href=\"/Administrator/FelhasznaloToKezelo\">Felhasználó - kezelő</a>", await home.Content.ReadAsStringAsync());
        Assert.Equal(HttpStatusCode.OK, (await browser.GetAsync("/Administrator/FelhasznaloToKezelo")).StatusCode);

        // Wrong passwords from one address: past the sign-in page's limit (30 a minute) they are refused unread.
        var guesser = new HttpClient(web.Server.CreateHandler(c => c.Connection.RemoteIpAddress = IPAddress.Parse("127.0.0.2"))) { BaseAddress = web.Server.BaseAddress };
        code = (await (await guesser.PostAsync("/api/Mobile/generate-code", null)).Content.ReadFromJsonAsync<JsonElement>()).GetProperty("code").GetString();
        var answers = new List<HttpStatusCode>();
        // One attempt more than the limit: the expected list is thirty 400 answers followed by a
        // single 429.
        for (int i = 0; i < 31; i++)
            answers.Add((await guesser.PostAsJsonAsync("/api/Mobile/qrlogin", new { code, userName = "qrmobil", password = "rossz " + i, timestamp = now })).StatusCode);
        Assert.Equal([.. Enumerable.Repeat(HttpStatusCode.BadRequest, 30), HttpStatusCode.TooManyRequests], answers);
    }

    /// <summary>
    /// SSO mode I: the login page shows a device link carrying a uuid, the provider signs its user
    /// in for that uuid, and the page's poll then returns a token that Index hands over to the
    /// sign-in.
    /// </summary>
    [Fact]
    public async Task SsoModeITakesTheTokenTheServiceWroteAndSignsIn()
    {
        decimal unit = await web.StaffAsync("ssomodi", "Szemészet SSO");
        await LinkSsoSubjectAsync("ssomodi", "sso-sub-teszt");
        // The URL ends in "uuid=" so the page appends its own uuid, which the EndsWith check below
        // confirms.
        await web.SsoSetupAsync("I", $"{Sso}/device?client_id=TEST_CLIENT_ID&db={OutsideSignInFactory.Database}&uuid=");

        var browser = web.Browser();
        string login = await browser.GetStringAsync("/Identity/Account/Login");
        // The uuid the page gives this browser, used both for polling and in the provider's device
        // form.
        string uuid = Attribute(login, "data-uuid=\"([^\"]+)\"");
        string device = Attribute(login, "id=\"sso-url\" href=\"([^\"]+)\"");
        Assert.EndsWith("uuid=" + uuid, device);
        // The page's settings handler answers the settings the page shows, no other.
        using (var scope = web.Services.CreateScope())
        {
            var db = scope.ServiceProvider.GetRequiredService<EloDbContext>();
            // The row is written straight to SETUP, so only the Fsetup handler's own choice can
            // keep its value out of the answer.
            db.SETUP.Add(new SETUP { ID = "SMTP jelszó", C_ERTEK = "titok" });
            await db.SaveChangesAsync();
        }
        // Posts a setting name to Fsetup and reads the value from the p_jelszo field of the
        // answer.
        async Task<string> Setting(string name) => (await (await WebSignInTests.PostForm(browser, "/Identity/Account/Login?handler=Fsetup", login, ("Szoveg.Ertek", name)))
            .Content.ReadFromJsonAsync<JsonElement>()).GetProperty("p_jelszo").GetString();
        // The SSO mode comes back as "I", while the inserted SMTP row comes back empty.
        Assert.Equal(("I", ""), (await Setting("SSOM_login"), await Setting("SMTP jelszó")));
        // Posts the uuid to SSOLogin and reads "ertek", which stays empty until the provider has
        // written a token for that uuid.
        async Task<string> Poll() => (await (await WebSignInTests.PostForm(browser, "/Identity/Account/Login?handler=SSOLogin", login, ("Szoveg.Ertek", uuid)))
            .Content.ReadFromJsonAsync<JsonElement>()).GetProperty("ertek").GetString();
        Assert.Equal("", await Poll());

        // The database name tells the provider where to write the token, and the uuid which
        // waiting page it belongs to.
        var fields = new[] { ("client_id", "TEST_CLIENT_ID"), ("db", OutsideSignInFactory.Database), ("uuid", uuid) };
        // A wrong password gets 401 and writes nothing; the right one gets 200, after which the
        // poll returns a token.
        Assert.Equal(HttpStatusCode.Unauthorized, (await Provider.PostAsync(Sso + "/device", Form([.. fields, ("username", "sso.teszt"), ("password", "rossz")]))).StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await Provider.PostAsync(Sso + "/device", Form([.. fields, ("username", "sso.teszt"), ("password", "sso-jelszo-teszt")]))).StatusCode);
        string token = await Poll();
        Assert.NotEqual("", token);

        // The polled token is handed over as the code.
        string landing = await HandOverAsync(browser, token);
        // Success lands on the unit-choice page with a c parameter, and that page offers this
        // staff member's unit.
        Assert.StartsWith("/Login/LoginKezeloEgysegBox?c=", landing);
        Assert.Contains($"name=\"Egyseg\" value=\"{unit}\"", await browser.GetStringAsync(landing));

        // The same code a second time is refused by the provider: no sign-in.
        var again = web.Browser();
        Assert.Equal("/Identity/Account/Logout", await HandOverAsync(again, token));
        // The subject posted by a browser signs no one in.
        string page = await again.GetStringAsync("/Identity/Account/Login");
        await WebSignInTests.PostForm(again, "/Identity/Account/Login?handler=Sso", page, ("UUID", "sso-sub-teszt"));
        // Without a sign-in the unit-choice page answers with a redirect instead of 200.
        Assert.Equal(HttpStatusCode.Redirect, (await again.GetAsync("/Login/LoginKezeloEgysegBox")).StatusCode);
    }

    /// <summary>
    /// SSO VALVIVIA mode: an authorization-code flow with a PKCE challenge in which a code is
    /// redeemed only together with the state issued with it; a foreign state ends in logout, the
    /// issued one in the unit choice.
    /// </summary>
    [Fact]
    public async Task SsoValviviaRedeemsTheCodeWithTheVerifierOfItsState()
    {
        await web.StaffAsync("ssovalvivia", "Fogászat SSO");
        await LinkSsoSubjectAsync("ssovalvivia", "sso-sub-kiss-bela");
        await web.SsoSetupAsync("VALVIVIA", Sso + "/authorize");

        // Each call uses a new browser, reads the sso-valvivia link from its login page, posts
        // that link's whole query with the provider user's credentials to /authorize, and returns
        // the browser with the code and state taken from the provider's redirect.
        async Task<(HttpClient Browser, string Code, string State)> AuthorizeAsync()
        {
            var browser = web.Browser();
            string authorize = Attribute(await browser.GetStringAsync("/Identity/Account/Login"), "id=\"sso-valvivia\" href=\"([^\"]+)\"");
            var query = Microsoft.AspNetCore.WebUtilities.QueryHelpers.ParseQuery(new Uri(authorize).Query);
            // The state does not carry the verifier of the challenge.
            byte[] decoded = new byte[query["state"].ToString().Length];
            // Under the S256 method the challenge is the unpadded base64url SHA-256 of the
            // verifier, so the assertion fails only if the state decodes as base64 to bytes whose
            // hash gives the challenge; a state that is not valid base64 passes. The buffer is as
            // long as the state text, more than any decode of it needs.
            Assert.False(Convert.TryFromBase64String(query["state"], decoded, out int n)
                && Convert.ToBase64String(SHA256.HashData(decoded.AsSpan(0, n))).TrimEnd('=').Replace('+', '-').Replace('/', '_') == query["code_challenge"]);
            // All query parameters of the link go back unchanged, so client id, redirect URI,
            // state and challenge reach the provider as the program sent them.
            var back = await Provider.PostAsync(Sso + "/authorize",
                Form([.. query.Select(q => (q.Key, q.Value.ToString())), ("username", "kiss.bela"), ("password", "sso-jelszo-bela")]));
            var answer = Microsoft.AspNetCore.WebUtilities.QueryHelpers.ParseQuery(back.Headers.Location.Query);
            return (browser, answer["code"], answer["state"]);
        }

        // The stranger's code is handed over with a made-up state, the base64 of 45 'x' bytes (60
        // characters), not the state issued with that code.
        var (stranger, code, _) = await AuthorizeAsync();
        string otherVerifier = Convert.ToBase64String(Encoding.UTF8.GetBytes(new string('x', 45)));
        Assert.Equal("/Identity/Account/Logout", await HandOverAsync(stranger, code, otherVerifier));

        // A second authorization, handed over with its own state, signs in.
        var (browser, code2, state) = await AuthorizeAsync();
        Assert.StartsWith("/Login/LoginKezeloEgysegBox?c=", await HandOverAsync(browser, code2, state));
    }

    /// <summary>
    /// Hand-built HS256 JWT: header and payload as base64url JSON joined by a dot, then the
    /// HMAC-SHA256 of that text under the UTF-8 bytes of the key, base64url, as the third part. It
    /// carries no exp or nbf claim.
    /// </summary>
    static string Jwt(string issuer, string audience, string key)
    {
        // Base64url as JWTs use it: padding removed, '+' turned into '-' and '/' into '_'.
        static string B64(byte[] b) => Convert.ToBase64String(b).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        string signed = B64(JsonSerializer.SerializeToUtf8Bytes(new { alg = "HS256", typ = "JWT" })) + "."
            + B64(JsonSerializer.SerializeToUtf8Bytes(new { iss = issuer, aud = audience, sub = "voice-client" }));
        return signed + "." + B64(HMACSHA256.HashData(Encoding.UTF8.GetBytes(key), Encoding.UTF8.GetBytes(signed)));
    }

    /// <summary>
    /// The voice endpoint needs a bearer token signed with the configured key and carrying the
    /// configured issuer and audience.
    /// </summary>
    [Fact]
    public async Task VoiceCallNeedsTheBearerTokenOfTheSettings()
    {
        // Reads the same JwtBearerSettings section the program reads, so the test token matches
        // whatever issuer, audience and key the run is configured with.
        var settings = web.Services.GetRequiredService<IConfiguration>().GetSection("JwtBearerSettings").Get<JwtBearerSettings>();
        // Redirects are off so a refusal shows as its own status code.
        var voice = web.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
        async Task<HttpResponseMessage> Call(string token, string result)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, "/Voice/SpeechDataOK?Result=" + result);
            // A null token sends the request with no Authorization header at all.
            if (token != null) request.Headers.Authorization = new("Bearer", token);
            return await voice.SendAsync(request);
        }
        Assert.Equal(HttpStatusCode.Unauthorized, (await Call(null, "ok")).StatusCode);
        // A 40-byte key other than the configured one, with the right issuer and audience, is
        // refused: only the signature differs.
        Assert.Equal(HttpStatusCode.Unauthorized, (await Call(Jwt(settings.Issuer, settings.Audience, "another-key-of-at-least-thirty-two-bytes"), "ok")).StatusCode);
        string token = Jwt(settings.Issuer, settings.Audience, settings.SigningKey);
        var ok = await Call(token, "ok");
        Assert.Equal(HttpStatusCode.OK, ok.StatusCode);
        // Result=ok is answered with an empty body and any other result, here "hiba", with "ok",
        // both with status 200.
        Assert.Equal("", await ok.Content.ReadAsStringAsync());
        var other = await Call(token, "hiba");
        Assert.Equal(HttpStatusCode.OK, other.StatusCode);
        Assert.Equal("ok", await other.Content.ReadAsStringAsync());
    }
}
