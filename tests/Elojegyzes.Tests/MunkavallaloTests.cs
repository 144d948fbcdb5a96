/*
 * Exercises the worker data sheet as a signed-in staff member. Each test seeds workers and their
 * employer, job role and assignment straight into the database. It then chooses the worker by
 * setting the Iid cookie before every page load. Every post first reloads the page for that
 * worker, so the form HTML sent with it belongs to the right worker. The tests check that saves go
 * to each worker's own extra-data row and that deleting one worker leaves the other. They also
 * check that a deleted worker then gets 400 on save and delete.
 */
using System.Net;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Microsoft.AspNetCore.Mvc.Testing.Handlers;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace Elojegyzes.Tests;

/// <summary>
/// The worker data sheet (FESZ/Dolgozo/Munkavallalo) as a signed-in staff member uses it:
/// the worker of the Iid cookie (FE_DOLGOZO) loaded with his extra-data row through AppDataConnection
/// (linq2db on the program's database), saved, deleted.
/// </summary>
[Collection("web")]
public class MunkavallaloTests(WebFactory web) : IClassFixture<WebFactory>
{
    const string Page = "/FESZ/Dolgozo/Munkavallalo";
    /// <summary>
    /// Shared by all test instances; Interlocked.Add hands each call its own value (5010, then
    /// 5020, and so on), and every seeded row of one worker uses that same number as its id.
    /// </summary>
    static int nextId = 5000;

    /// <summary>A worker (FE_MUNKAVALLALO) with his FE_DOLGOZO row, assigned to a job role; returns ID_DOLGOZO.</summary>
    async Task<decimal> WorkerAsync(string nev, string munkakor)
    {
        using var scope = web.Services.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<EloDbContext>();
        decimal id = Interlocked.Add(ref nextId, 10);
        // TAJ is the id padded to nine digits, so 5010 becomes "000005010".
        db.Add(new FE_MUNKAVALLALO { ID_MUNKAVALLALO = id, NEV = nev, TAJ = id.ToString("000000000") });
        db.Add(new FE_MUNKAADO { ID_MUNKAADO = id, MUNKAADO_NEVE = "Munkáltató " + nev });
        db.Add(new FE_MUNKAKOR { ID_MUNKAKOR = id, FI_MUNKAADO = id, NEV = munkakor });
        // The assignment links the worker to the role from today and not archived; the page's role
        // cell shows the role name.
        db.Add(new FE_BEOSZTAS { ID_BEOSZTAS = id, FI_MUNKAKOR = id, FI_MUNKAVALLALO = id, idoszak_e = DateTime.Today, ARCHIV = "N" });
        var dolgozo = new FE_DOLGOZO { FI_MUNKAVALLALO = id };
        db.Add(dolgozo);
        await db.SaveChangesAsync();
        // ID_DOLGOZO is never set here and is read only after SaveChangesAsync, so the value
        // returned is the one given on save.
        return dolgozo.ID_DOLGOZO;
    }

    /// <summary>A signed-in browser whose cookies the test can add to (the Iid cookie names the worker).</summary>
    async Task<(HttpClient Browser, CookieContainer Cookies)> SignedInAsync(string user)
    {
        decimal unit = await web.StaffAsync(user, "Üzemorvosi " + user);
        var cookies = new CookieContainer();
        // The handler's container is returned with the client, so the test can add cookies that
        // later requests send.
        var browser = web.CreateDefaultClient(new CookieContainerHandler(cookies));
        await WebSignInTests.SignInWithUnit(browser, user, unit);
        return (browser, cookies);
    }

    static async Task<string> Open(HttpClient browser, CookieContainer cookies, decimal dolgozo)
    {
        // A cookie of the same name, domain and path replaces the earlier one, so one browser can
        // switch between workers.
        cookies.Add(browser.BaseAddress, new Cookie("Iid", dolgozo.ToString()));
        return await browser.GetStringAsync(Page);
    }

    static async Task<HttpResponseMessage> Post(HttpClient browser, CookieContainer cookies, decimal dolgozo, string handler, params (string, string)[] fields)
    {
        string page = await Open(browser, cookies, dolgozo);
        return await WebSignInTests.PostForm(browser, Page + "?handler=" + handler, page, fields);
    }

    [Fact]
    public async Task TwoWorkersExtraDataIsSavedAndReadBackEachToItsOwn()
    {
        decimal anna = await WorkerAsync("Kovács Anna", "Hegesztő");
        decimal bela = await WorkerAsync("Szabó Béla", "Targoncavezető");
        var (browser, cookies) = await SignedInAsync("munkavallalo");

        string first = await Open(browser, cookies, anna);
        Assert.Contains("<h2 id=\"munkavallalo\">Kovács Anna</h2>", first);
        Assert.Contains("<td class=\"munkakor-nev\">Hegesztő</td>", first);
        Assert.Contains("<input id=\"Intezet\" name=\"Intezet\" />", first);

        var saved = await Post(browser, cookies, anna, "Save", ("Intezet", "Győri Rendelőintézet"), ("Stand", "12"), ("Felmeroit", "3"));
        Assert.Equal(HttpStatusCode.Redirect, saved.StatusCode);
        await Post(browser, cookies, bela, "Save", ("Intezet", "Soproni Kórház"), ("Stand", "7"), ("Felmeroit", "5"));
        // An empty Felmeroit clears the stored value, so the page renders that input without a
        // value attribute.
        await Post(browser, cookies, anna, "Save", ("Intezet", "Győri Rendelőintézet II"), ("Stand", "14"), ("Felmeroit", ""));

        string annaPage = await Open(browser, cookies, anna);
        Assert.Contains("<input id=\"Intezet\" name=\"Intezet\" value=\"Győri Rendelőintézet II\" />", annaPage);
        Assert.Contains("<input id=\"Stand\" name=\"Stand\" type=\"number\" value=\"14\" />", annaPage);
        Assert.Contains("<input id=\"Felmeroit\" name=\"Felmeroit\" type=\"number\" />", annaPage);
        string belaPage = await Open(browser, cookies, bela);
        Assert.Contains("<h2 id=\"munkavallalo\">Szabó Béla</h2>", belaPage);
        Assert.Contains("value=\"Soproni Kórház\"", belaPage);
        Assert.Contains("<input id=\"Felmeroit\" name=\"Felmeroit\" type=\"number\" value=\"5\" />", belaPage);

        using var scope = web.Services.CreateScope();
        var rows = await scope.ServiceProvider.GetRequiredService<EloDbContext>().Set<FeszDolgozoMisc>()
            .Where(m => m.Dolgozoiid == (int)anna).ToListAsync();
        Assert.Equal("1", Assert.Single(rows).Felado);
    }

    [Fact]
    public async Task DeletingOneWorkerLeavesTheOtherAndASecondDeleteIsRefused()
    {
        decimal torolt = await WorkerAsync("Törölt Tamás", "Lakatos");
        decimal marad = await WorkerAsync("Maradó Mária", "Festő");
        var (browser, cookies) = await SignedInAsync("torlo");
        await Post(browser, cookies, marad, "Save", ("Intezet", "Megmaradt Intézet"), ("Stand", "1"), ("Felmeroit", "2"));

        var deleted = await Post(browser, cookies, torolt, "Delete");
        Assert.Equal(HttpStatusCode.Redirect, deleted.StatusCode);

        // After deletion the page renders the no-worker paragraph instead of the sheet.
        Assert.Contains("<p id=\"nincsdolgozo\">", await Open(browser, cookies, torolt));
        Assert.Contains("value=\"Megmaradt Intézet\"", await Open(browser, cookies, marad));
        var again = await Post(browser, cookies, torolt, "Delete");
        Assert.Equal(HttpStatusCode.BadRequest, again.StatusCode);
        var save = await Post(browser, cookies, torolt, "Save", ("Intezet", "x"));
        // Saving for the deleted worker is refused the same way as a second delete.
        Assert.Equal(HttpStatusCode.BadRequest, save.StatusCode);
        using var scope = web.Services.CreateScope();
        Assert.False(await scope.ServiceProvider.GetRequiredService<EloDbContext>().FE_DOLGOZO.AnyAsync(d => d.ID_DOLGOZO == torolt));
    }
}
