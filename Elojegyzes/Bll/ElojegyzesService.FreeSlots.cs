/*
 * Reads appointment data through the shared Db context for three lookups: the earliest untaken
 * consultation slot per unit, the patient IDs booked on one slot, and non-archived users matching
 * a search text. The slot lookup parses a comma-separated unit list and sets a cutoff from the
 * reference date. It then queries RENDELESI_IDOK for each unit, leaving out slot IDs referenced in
 * KARTONOZO. The other two methods each run one query, catch any exception, pass its message to
 * As.LogTableInsert and return an empty list, so callers cannot tell a failure from no match.
 */
using System.Reflection.Emit;
using System.Security.Cryptography;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Options;

namespace Elojegyzes.Bll;

/// <summary>
/// Tables-related service operations.
/// </summary>
public partial class ElojegyzesService
{
    /// <summary>
    /// Retrieves available appointment slots for given units within a specified range and type.
    /// </summary>
    /// <param name="kulcs">Comma-separated list of unit IDs as string.</param>
    /// <param name="mainap">Reference date for slot retrieval.</param>
    /// <param name="tipus">Slot type: 1 for weekly, otherwise daily.</param>
    /// <returns>List of SzabadIdopomt with free appointment times.</returns>
    public List<SzabadIdopomtClass> GetSzabadIdopont(string kulcs, DateTime mainap, int tipus)
    {
        List<SzabadIdopomtClass> Ret = new List<SzabadIdopomtClass>();
        string[] kulcss = kulcs.Split(',');
        // decimal.Parse throws on any blank or non-numeric entry, e.g. "3,,5", and that exception
        // is not caught here.
        decimal[] egys = Array.ConvertAll(kulcss, new Converter<string, decimal>(s => decimal.Parse(s))).ToArray();

        DateTime Vege;
        int vegeindex = egys.Length;
        // Weekly mode checks only the first listed unit, with a cutoff seven days ahead. For
        // example, "3,5" with tipus 1 looks at unit 3 only, while tipus 2 looks at units 3 and 5
        // with a cutoff one day ahead.
        if (tipus == 1)
        {
            vegeindex = 1;
            Vege = mainap.AddDays(7);
        }
        else
        {
            Vege = mainap.AddDays(1);
        }

        for (int i = 0; i < vegeindex; i++)
        {
            // Only units with at least one free slot starting after Vege are reported; a unit whose
            // slots are all taken gets no Min and is skipped.
            if (Db.RENDELESI_IDOK.Where(r => r.FI_EGYSEG == egys[i] && r.KEZD > Vege).Select(r => r.ID_RENDIDO).Count() > 0)
            {
                // Takes the earliest start among the unit's slots past Vege whose ID is not
                // referenced by a KARTONOZO row of the same unit. The nullable cast makes Min
                // yield null instead of throwing when every slot is referenced.
                var Utolso = Db.RENDELESI_IDOK.Where(r => r.FI_EGYSEG == egys[i] && r.KEZD > Vege && !Db.KARTONOZO.Where(t => t.IF_EGYSEG == egys[i] && t.ID_KARTONOZVA > Vege && t.FI_RENDIDO != null)
                    .Select(t => t.FI_RENDIDO).ToList().Contains(r.ID_RENDIDO)).Select(r => (DateTime?)r.KEZD).Min();
                if (Utolso == null)
                {
                    continue;
                }
                // SingleOrDefault gives null for an unknown unit and throws if the ID matches more
                // than one row.
                var Nev = Db.EGYSEG.Where(e => e.ID_EGYSEG == egys[i]).Select(e => e.EGYSEGNEV).SingleOrDefault();
                Ret.Add(new Models.SzabadIdopomtClass(egys[i], Nev, Utolso));
            }
        }

        return Ret;
    }

    public List<GetNumberRec> GetRendidoIdBetegId(decimal rendido)
    {
        try
        {
            // Returns one entry per matching KARTONOZO row, so a patient booked twice on the slot
            // appears twice.
            var retval = Db.KARTONOZO.Where(k => k.FI_RENDIDO == rendido).Select(k => new { beteg = k.IF_BETEG })
                .Select(t => new GetNumberRec(t.beteg)).ToList();
            return retval;
        }
        catch (DbUpdateException e)
        {
            // Uses the inner exception's message when there is one, otherwise the outer one.
            As.LogTableInsert("GetRendidoIdBetegId", "select",
                e.InnerException == null ? e.Message : e.InnerException.Message, As.GetKezelo());
            return new List<GetNumberRec>();
        }
        catch (Exception e)
        {
            As.LogTableInsert("GetRendidoIdBetegId", "select", e.InnerException == null ? e.Message : e.InnerException.Message, As.GetKezelo());
            return new List<GetNumberRec>();
        }
    }

    public List<BekorvRec> GetBekorv(string kod)
    {
        try
        {
            // Matches are substring matches on either the login code or the name, sorted by name.
            var retval = Db.BEKORV
                .Where(b => b.ARCHIV=="N" && (b.BELEPOKOD.Contains(kod) || b.KEZELONEV.Contains(kod))).OrderBy(b => b.KEZELONEV)
                .Select(b => new
                {
                    Id = b.ID_BEKORV,
                    Kod = b.BELEPOKOD,
                    Nev = b.KEZELONEV,
                    Archiv = b.ARCHIV,
                }).Select(t => new BekorvRec(t.Id, t.Kod, t.Nev,t.Archiv)).ToList();
            return retval;
        }
        catch (DbUpdateException e)
        {
            As.LogTableInsert("GetBekorv", "select",
                e.InnerException == null ? e.Message : e.InnerException.Message, As.GetKezelo());
            return new List<BekorvRec>();
        }
        catch (Exception e)
        {
            As.LogTableInsert("GetBekorv", "select", e.InnerException == null ? e.Message : e.InnerException.Message, As.GetKezelo());
            return new List<BekorvRec>();
        }
    }
}
