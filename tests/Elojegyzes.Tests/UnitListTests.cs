/*
 * Checks that the two admin unit lists show only active units, the signed-in staff member's own
 * unit included, and that the details handler renders a modal for an active unit but refuses an
 * inactive one. The staff member and the extra units are written straight to the database before
 * the client signs in, so the pages read rows this test made itself.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Microsoft.Extensions.DependencyInjection;

namespace Elojegyzes.Tests;

/// <summary>The unit list for maintenance (Admin/EgysegKarbList) and the unit test list (Admin/EgysegList).</summary>
[Collection("web")]
public class UnitListTests(WebFactory web) : IClassFixture<WebFactory>
{
    [Fact]
    public async Task ListsShowTheActiveUnitsAndAUnitsDetailsOpen()
    {
        // The rights granted are the _JOGPAR codes the two pages check. The staff member's own
        // active unit, "Kardiológia", must therefore also appear in the maintenance list.
        decimal own = await web.StaffAsync("egysegkarb", "Kardiológia", "EgysegKarbList", "egyseglistteszt");
        var active = new EGYSEG { BELSOKOD = "SEB", EGYSEGNEV = "Sebészet", AKTIVEGYSEG = "I", JELENTOKOD = "2002" };
        var inactive = new EGYSEG { BELSOKOD = "LAB", EGYSEGNEV = "Régi labor", AKTIVEGYSEG = "N" };
        using (var scope = web.Services.CreateScope())
        {
            var db = scope.ServiceProvider.GetRequiredService<EloDbContext>();
            db.AddRange(active, inactive);
            // Saving fills ID_EGYSEG on both entities, and the two detail requests below post
            // those ids.
            await db.SaveChangesAsync();
        }
        var browser = web.Browser();
        await WebSignInTests.SignInWithUnit(browser, "egysegkarb", own);

        // The client picked a unit at sign-in, so this request runs with that unit's rights.
        string karb = await browser.GetStringAsync("/Admin/EgysegKarbList");
        Assert.Contains("<td>Kardiológia</td>", karb);
        Assert.Contains("<td>Sebészet</td>", karb);
        Assert.DoesNotContain("Régi labor", karb);

        string list = await browser.GetStringAsync("/Admin/EgysegList");
        Assert.Contains("<td>Sebészet</td>", list);
        Assert.DoesNotContain("Régi labor", list);

        // PostForm takes the antiforgery token from the list page, so the list must be fetched
        // before posting.
        var details = await WebSignInTests.PostForm(browser, "/Admin/EgysegList?handler=GetDetails", list, ("egyseg", active.ID_EGYSEG.ToString()));
        string modal = await details.Content.ReadAsStringAsync();
        Assert.Contains("id=\"probaModal\"", modal);
        Assert.Contains("<dd>Sebészet</dd>", modal);
        Assert.Contains("<dd>2002</dd>", modal);

        // GetEgysegId finds active units only.
        var none = await WebSignInTests.PostForm(browser, "/Admin/EgysegList?handler=GetDetails", list, ("egyseg", inactive.ID_EGYSEG.ToString()));
        Assert.Contains("Nincs ilyen aktív egység.", await none.Content.ReadAsStringAsync());
    }
}
