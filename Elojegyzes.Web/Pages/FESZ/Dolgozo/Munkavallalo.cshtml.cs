/*
 * Serves one worker's sheet, chosen by the numeric "Iid" cookie. Each handler first calls
 * FindDolgozo, which loads the FeszDolgozo row and its FeszDolgozoMisc row into Dolgozo and Misc.
 * GET then builds the view data through FESZService. Save copies the bound form fields into the
 * misc row, inserting that row first if none exists. Delete removes the worker row, and both post
 * handlers redirect back so GET runs again.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using LinqToDB;
using LinqToDB.Async;
using Elojegyzes.Data;
using Elojegyzes.Models.Beteg;
using Elojegyzes.Models.Fesz;

namespace Elojegyzes.Web.Pages.FESZ.Dolgozo;

public class MunkavallaloModel : PageModel
{
    private readonly AppDataConnection _context;
    private readonly FESZService _fe;

    public MunkavallaloModel(AppDataConnection context, FESZService fe)
    {
        _context = context;
        _fe = fe;
    }

    public FeszDolgozo? Dolgozo { get; set; }
    public FeszDolgozoMisc? Misc { get; set; }

    // What the sheet's view components show: the worker record, his job roles, the newest
    // assignment and his patient traits.
    public FeszMunkavallaloRec Munkavallalo { get; set; }
    public List<MunkavallaloMunkakorokViewRec> Munkakor { get; set; }
    public FeszBeosztasRec Beosztas { get; set; }
    public List<EletmodRec> Eletmod { get; set; }
    
    // Input properties for the form
    [BindProperty]
    public string? Megjegyzes { get; set; }
    [BindProperty]
    public string? Intezet { get; set; }
    [BindProperty]
    public int? Stand { get; set; }
    [BindProperty]
    public int? Felmeroit { get; set; }

    public async Task OnGetAsync()
    {
        var iid_str = Request.Cookies["Iid"];
        if (!String.IsNullOrEmpty(iid_str))
        {
            await FindDolgozo(iid_str);
        }
        // If the cookie is missing, not a number or matches no row, or the worker has no
        // FI_MUNKAVALLALO, the four view properties stay null.
        if (Dolgozo?.FI_MUNKAVALLALO != null)
        {
            Munkavallalo = _fe.Munkas((int)Dolgozo.FI_MUNKAVALLALO, "D");
            Munkakor = _fe.DolgozoMunkakorView((int)Munkavallalo.ID_MUNKAVALLALO);
            // Takes the first row in the order DolgozoMunkakorView returns them, or null if there
            // are none, and maps a null ID_BEOSZTAS to 0.
            Beosztas = Munkakor.Select(m => new FeszBeosztasRec { ID_BEOSZTAS = m.ID_BEOSZTAS ?? 0, FI_MUNKAKOR = m.ID_MUNKAKOR, FI_UZEM = m.ID_UZEM, idoszak_e = m.BeosztasIdoszakKezd, idoszak_v = m.BeosztasIdoszakVege, ARCHIV = m.BeosztasArchiv }).FirstOrDefault();
            // A null FI_BETEG gives an empty list rather than a service call, so Eletmod is never
            // null once Munkavallalo is loaded.
            Eletmod = Munkavallalo.FI_BETEG == null ? new List<EletmodRec>() : _fe.GetEletmod((int)Munkavallalo.FI_BETEG);
        }
    }

    public async Task<IActionResult> OnPostSaveAsync()
    {
        var iid_str = Request.Cookies["Iid"];
        
        if (!string.IsNullOrEmpty(iid_str))
        {
            await FindDolgozo(iid_str);
        }

        Console.WriteLine(Misc);
        // Dolgozo is null whenever FindDolgozo could not parse the cookie or find the row, so the
        // post is answered with 400.
        if (Dolgozo == null)
        {
            return BadRequest();
        }

        // Keeps the insert of a new misc row and the field update in one commit.
        var tran = _context.BeginTransaction();

        if (Misc == null)
        {
            FeszDolgozoMisc newMisc = new FeszDolgozoMisc()
            {
                Dolgozoiid = Dolgozo.Id
            };

            // The generated identity comes back as a long and is cast to int into Misc.Id, so
            // UpdateAsync targets the new row.
            var id = _context.InsertWithInt64Identity(newMisc);
            Misc = newMisc;
            Misc.Id = (int)id;
        }

        if (Misc != null)
        {
            // Every field is overwritten on each save, so an empty form input stores null.
            Misc.Felado = "1";
            Misc.Felmeroit = Felmeroit;
            Misc.Standszam = Stand;
            Misc.Intezet = Intezet;
            await _context.UpdateAsync(Misc);
        }

        await tran.CommitAsync();
        
        // With no page name this redirects to the same page, and its GET shows the saved state.
        return RedirectToPage();
    }
    
    public async Task<IActionResult> OnPostDeleteAsync()
    {
        var iid_str = Request.Cookies["Iid"];
        
        if (!string.IsNullOrEmpty(iid_str))
        {
            await FindDolgozo(iid_str);
        }

        if (Dolgozo == null)
        {
            return BadRequest();
        }
        
        // The count of deleted rows is ignored, so a row already gone still redirects normally.
        await _context.GetTable<FeszDolgozo>().DeleteAsync(u => u.Id == Dolgozo.Id);
        return RedirectToPage();
    }

    private async Task FindDolgozo(string? iid_str)
    {
        // A cookie such as "abc" returns here and leaves Dolgozo and Misc null.
        if (!int.TryParse(iid_str, out var iid))
        {
            return;
        }

        Dolgozo = await _context.GetTable<FeszDolgozo>().FirstOrDefaultAsync(u => u.Id == iid);
        if (Dolgozo == null)
        {
            return;
        }

        // If the worker has no misc row, Misc stays null and Save creates one.
        Misc = await _context.GetTable<FeszDolgozoMisc>().FirstOrDefaultAsync(u => u.Dolgozoiid == Dolgozo.Id);
    }
}
