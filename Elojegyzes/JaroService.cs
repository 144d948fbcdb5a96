/*
 * Loads the eye-examination form of a visit, saves it, and stores its print HTML, all in the
 * SzemeszetiUrlap table. All three methods pick the visit's row the same way: the highest Id among
 * the rows with that FI_HISTORY. If duplicates exist, only that newest row is read or written and
 * older rows are left untouched. SzemeszetiUrlapSaveToPdf needs an existing row, so
 * SzemeszetiUrlapSave must have run for the visit first. Both save methods answer "" on success
 * and a message otherwise, and every exception goes to As.LogTableInsert.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes;

/// <summary>
/// The eye-examination form of a visit (SzemeszetiUrlap, one per visit) that the FESZ visit workspace
/// opens, saves and keeps as its print view (FESZ/Esemenyek/FeszEsemenyek). Errors are
/// logged (LOGTABLE) and answered as a message.
/// </summary>
public class JaroService(EloDbContext Db, AdminService As)
{
    /// <summary>
    /// The form of visit history with the name of who filled it, or null when it has none.
    /// </summary>
    public SzemeszetiUrlapDto GetSzemeszetiUrlapByHistory(decimal history)
    {
        try
        {
            // The left join into ks keeps a form whose FI_KEZELO is null or matches no KEZELO row.
            // Descending Id order makes FirstOrDefault return the newest form of the visit.
            return (from s in Db.SzemeszetiUrlap.AsNoTracking()
                    join k in Db.KEZELO on s.FI_KEZELO equals (decimal?)k.ID_KEZELO into ks
                    from k in ks.DefaultIfEmpty()
                    where s.FI_HISTORY == history
                    orderby s.Id descending
                    select new SzemeszetiUrlapDto(
                    s.Id, s.FI_HISTORY, s.FI_KEZELO, s.AltAnamnezis, s.SzemeszetiAnamnezis, s.Sut_od,
                    s.Sut_od_Dsph, s.Sut_od_Dcyl, s.Sut_os, s.Sut_os_Dsph, s.Sut_os_Dcyl, s.Sut_Add,
                    s.Suk_od, s.Suk_od_Dsph, s.Suk_od_Dcyl, s.Suk_os, s.Suk_os_Dsph, s.Suk_os_Dcyl,
                    s.Ar_od, s.Ar_od_Dsph, s.Ar_od_Dcyl, s.Ar_os, s.Ar_os_Dsph, s.Ar_os_Dcyl,
                    s.Latas_od, s.Latas_od_Dsph, s.Latas_od_Dcyl, s.Latas_od_Box, s.Latas_os, s.Latas_os_Dsph,
                    s.Latas_os_Dcyl, s.Latas_os_Box, s.Empty_Box, s.Tkorrekcio_od, s.Tkorrekcio_od_Dsph, s.Tkorrekcio_od_Dcyl,
                    s.Tkorrekcio_os, s.Tkorrekcio_os_Dsph, s.Tkorrekcio_os_Dcyl, s.Tkorrekcio_Add, s.Kkorrekcio_od, s.Kkorrekcio_od_Dsph,
                    s.Kkorrekcio_od_Dcyl, s.Kkorrekcio_os, s.Kkorrekcio_os_Dsph, s.Kkorrekcio_os_Dcyl, s.Kkorrekcio_PD, s.Reslampa,
                    s.Szenfenek, s.Szinlatas, s.Velemeny, s.Crea_datum, s.Moddatum, k.KEZELONEV,
                    s.Latas_od_text, s.Latas_os_text))
                .FirstOrDefault();
        }
        catch (Exception e)
        {
            As.LogTableInsert("GetSzemeszetiUrlapByHistory", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
        }
        // Null means either that the visit has no form or that the query failed; the caller cannot
        // tell which.
        return null;
    }

    /// <summary>
    /// Saves the form of its visit (FI_HISTORY): a new row when the visit has none, else its row;
    /// "" on success.
    /// </summary>
    public string SzemeszetiUrlapSave(SzemeszetiUrlapDto d)
    {
        try
        {
            // This query is tracked, without AsNoTracking, so the changes made to u below are
            // written by SaveChanges.
            SzemeszetiUrlap u = Db.SzemeszetiUrlap.Where(s => s.FI_HISTORY == d.FI_HISTORY).OrderByDescending(s => s.Id).FirstOrDefault();
            if (u == null)
            {
                // Crea_datum is set only when the row is created, from local time; later saves
                // change only Moddatum.
                u = new SzemeszetiUrlap { FI_HISTORY = d.FI_HISTORY, Crea_datum = DateTime.Now };
                Db.SzemeszetiUrlap.Add(u);
            }
            // Every field is overwritten from d, including nulls, so a blank DTO field clears the
            // stored value. Id, Crea_datum and SavedHtml are not copied, so the stored print HTML
            // survives a save.
            u.FI_KEZELO = d.FI_KEZELO;
            u.AltAnamnezis = d.AltAnamnezis;
            u.SzemeszetiAnamnezis = d.SzemeszetiAnamnezis;
            u.Sut_od = d.Sut_od;
            u.Sut_od_Dsph = d.Sut_od_Dsph;
            u.Sut_od_Dcyl = d.Sut_od_Dcyl;
            u.Sut_os = d.Sut_os;
            u.Sut_os_Dsph = d.Sut_os_Dsph;
            u.Sut_os_Dcyl = d.Sut_os_Dcyl;
            u.Sut_Add = d.Sut_Add;
            u.Suk_od = d.Suk_od;
            u.Suk_od_Dsph = d.Suk_od_Dsph;
            u.Suk_od_Dcyl = d.Suk_od_Dcyl;
            u.Suk_os = d.Suk_os;
            u.Suk_os_Dsph = d.Suk_os_Dsph;
            u.Suk_os_Dcyl = d.Suk_os_Dcyl;
            u.Ar_od = d.Ar_od;
            u.Ar_od_Dsph = d.Ar_od_Dsph;
            u.Ar_od_Dcyl = d.Ar_od_Dcyl;
            u.Ar_os = d.Ar_os;
            u.Ar_os_Dsph = d.Ar_os_Dsph;
            u.Ar_os_Dcyl = d.Ar_os_Dcyl;
            u.Latas_od = d.Latas_od;
            u.Latas_od_Dsph = d.Latas_od_Dsph;
            u.Latas_od_Dcyl = d.Latas_od_Dcyl;
            u.Latas_od_Box = d.Latas_od_Box;
            u.Latas_os = d.Latas_os;
            u.Latas_os_Dsph = d.Latas_os_Dsph;
            u.Latas_os_Dcyl = d.Latas_os_Dcyl;
            u.Latas_os_Box = d.Latas_os_Box;
            u.Empty_Box = d.Empty_Box;
            u.Tkorrekcio_od = d.Tkorrekcio_od;
            u.Tkorrekcio_od_Dsph = d.Tkorrekcio_od_Dsph;
            u.Tkorrekcio_od_Dcyl = d.Tkorrekcio_od_Dcyl;
            u.Tkorrekcio_os = d.Tkorrekcio_os;
            u.Tkorrekcio_os_Dsph = d.Tkorrekcio_os_Dsph;
            u.Tkorrekcio_os_Dcyl = d.Tkorrekcio_os_Dcyl;
            u.Tkorrekcio_Add = d.Tkorrekcio_Add;
            u.Kkorrekcio_od = d.Kkorrekcio_od;
            u.Kkorrekcio_od_Dsph = d.Kkorrekcio_od_Dsph;
            u.Kkorrekcio_od_Dcyl = d.Kkorrekcio_od_Dcyl;
            u.Kkorrekcio_os = d.Kkorrekcio_os;
            u.Kkorrekcio_os_Dsph = d.Kkorrekcio_os_Dsph;
            u.Kkorrekcio_os_Dcyl = d.Kkorrekcio_os_Dcyl;
            u.Kkorrekcio_PD = d.Kkorrekcio_PD;
            u.Reslampa = d.Reslampa;
            u.Szenfenek = d.Szenfenek;
            u.Szinlatas = d.Szinlatas;
            u.Velemeny = d.Velemeny;
            u.Latas_od_text = d.Latas_od_text;
            u.Latas_os_text = d.Latas_os_text;
            u.Moddatum = DateTime.Now;
            // A single SaveChanges inserts the new row or updates the existing one. For a new row,
            // u.Id holds its database value after this call, and the log line below uses it.
            Db.SaveChanges();
            // The log entry is written only after a successful save and holds the whole DTO as
            // JSON, keyed by the row id.
            As.DbLog("SzemeszetiUrlap|" + u.Id, "save", Newtonsoft.Json.JsonConvert.SerializeObject(d), "SzemeszetiUrlapSave");
            return "";
        }
        catch (Exception e)
        {
            As.LogTableInsert("SzemeszetiUrlapSave", "save", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            // On failure no DbLog entry is written; the caller gets the message text instead of
            // "".
            return As.Cc("Nem sikerült a mentés.");
        }
    }

    /// <summary>
    /// Keeps the print view of the form of visit s.Ertek1 (its HTML, s.Ertek3) with the form
    /// (SavedHtml, which the printouts' **szemurlap** placeholder shows); "" on success.
    /// </summary>
    public string SzemeszetiUrlapSaveToPdf(GetNNSRec s)
    {
        try
        {
            // s.Ertek1 is used as the visit id, with the same highest-Id rule as the other
            // methods.
            SzemeszetiUrlap u = Db.SzemeszetiUrlap.Where(x => x.FI_HISTORY == s.Ertek1).OrderByDescending(x => x.Id).FirstOrDefault();
            if (u == null)
            {
                // This method never creates a form; the form must first be saved through
                // SzemeszetiUrlapSave.
                return As.Cc("Nincs mentett szemészeti űrlap.");
            }
            // Ertek3 replaces SavedHtml as is, so a null Ertek3 clears it. Only SavedHtml and
            // Moddatum change, and no DbLog entry is written.
            u.SavedHtml = s.Ertek3;
            u.Moddatum = DateTime.Now;
            Db.SaveChanges();
            return "";
        }
        catch (Exception e)
        {
            As.LogTableInsert("SzemeszetiUrlapSaveToPdf", "save", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            return As.Cc("Nem sikerült a mentés.");
        }
    }
}
