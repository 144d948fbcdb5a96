/*
 * Drives two admin pages through a signed-in browser. Each test seeds a staff member in a fresh
 * unit with one right, signs in with that unit, fetches the page, then posts its form back and
 * reads the response HTML. The secret tests send a value through the Encrypt handler and back
 * through Decrypt, reading results from the page's textareas. The comparison test follows a
 * redirect to the error page and looks the logged error up by its number.
 */
using System.Net;
using System.Text.RegularExpressions;

namespace Elojegyzes.Tests;

/// <summary>The secret editor (Admin/SecretEdit) and the database comparison (Admin/DbCpmpare/DbCompare).</summary>
[Collection("web")]
public class AdminToolsTests(WebFactory web) : IClassFixture<WebFactory>
{
    /// <summary>
    /// Takes the first textarea with the given name attribute and captures its content lazily up to
    /// the closing tag, then HTML-decodes it so accented text and symbols compare as typed; no
    /// match yields an empty string.
    /// </summary>
    static string Field(string html, string name) =>
        System.Net.WebUtility.HtmlDecode(Regex.Match(html, $"<textarea[^>]*name=\"{name}\"[^>]*>\\s*(.*?)</textarea>", RegexOptions.Singleline).Groups[1].Value);

    async Task<(HttpClient browser, string page)> SecretEditor(string user)
    {
        // Each caller passes its own login, so every test gets its own staff member and its own
        // unit name.
        decimal unit = await web.StaffAsync(user, "Titok egység " + user, "SecretEditor");
        var browser = web.Browser();
        await WebSignInTests.SignInWithUnit(browser, user, unit);
        return (browser, await browser.GetStringAsync("/Admin/SecretEdit"));
    }

    [Fact]
    public async Task ASecretIsEncryptedAndDecryptedBack()
    {
        var (browser, page) = await SecretEditor("titkos");
        const string secret = "Server=db01;Password=Árvíztűrő#1";
        // The same GET page is reused for both posts: the cipher comes back in the Decrypt
        // textarea, and the plain text comes back in Encrypt.
        var encrypted = await WebSignInTests.PostForm(browser, "/Admin/SecretEdit?handler=Encrypt", page, ("Encrypt", secret), ("Decrypt", ""));
        string cipher = Field(await encrypted.Content.ReadAsStringAsync(), "Decrypt");
        Assert.NotEqual("", cipher);
        Assert.DoesNotContain("Árvíztűrő", cipher);

        var decrypted = await WebSignInTests.PostForm(browser, "/Admin/SecretEdit?handler=Decrypt", page, ("Encrypt", ""), ("Decrypt", cipher));
        Assert.Equal(secret, Field(await decrypted.Content.ReadAsStringAsync(), "Encrypt"));
    }

    [Fact]
    public async Task DecryptingGarbageGivesTheMessage()
    {
        var (browser, page) = await SecretEditor("szemet");
        var garbage = await WebSignInTests.PostForm(browser, "/Admin/SecretEdit?handler=Decrypt", page, ("Encrypt", ""), ("Decrypt", "ez nem titkos szöveg"));
        // Text that is not a cipher comes back as the page's message in the Encrypt textarea, not
        // as an error status.
        Assert.Equal("Hibás titkosított szöveg vagy kulcs.", Field(await garbage.Content.ReadAsStringAsync(), "Encrypt"));
    }

    [Fact]
    public async Task AnEmptyConnectionStringGivesThePagesOwnMessage()
    {
        decimal unit = await web.StaffAsync("osszevet", "Összevető egység", "ErrorLogView");
        var browser = web.Browser();
        await WebSignInTests.SignInWithUnit(browser, "osszevet", unit);
        // The only right granted is ErrorLogView, which the error log lookup at the end of the
        // test uses.
        string page = await browser.GetStringAsync("/Admin/DbCpmpare/DbCompare");
        // The second string is a single space, so the page takes it as empty and redirects to
        // /Error without comparing.
        var compared = await WebSignInTests.PostForm(browser, "/Admin/DbCpmpare/DbCompare", page,
            ("ConnectionString1", "Server=localhost;Database=Elojegyzes"), ("ConnectionString2", " "));
        Assert.Equal(HttpStatusCode.Redirect, compared.StatusCode);
        Assert.Equal("/Error", compared.Headers.Location.OriginalString);
        // The error page shows the logged error's number in a strong tag; that number is the id
        // the log's Reszlet handler takes.
        string number = Regex.Match(await browser.GetStringAsync("/Error"), @"<strong>(\d+)</strong>").Groups[1].Value;

        string log = await browser.GetStringAsync("/Administrator/ErrorLogView");
        var detail = await WebSignInTests.PostForm(browser, "/Administrator/ErrorLogView?handler=Reszlet", log, ("id", number));
        string html = await detail.Content.ReadAsStringAsync();
        Assert.Contains("<dd>Mindkét connection string kötelező</dd>", html);
        Assert.Contains("<dd>/Admin/DbCpmpare/DbCompare</dd>", html);
    }
}
