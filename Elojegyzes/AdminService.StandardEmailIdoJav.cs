/*
 * Reads and changes a unit's standard e-mail address in EGYSEG_PLUSZ, and the arrival and
 * departure times and closed flag of HISTORY rows, through the shared db context. The read methods
 * project one matching row into a record. They return null when no row matches or when the query
 * throws, and a thrown error is first recorded with LogTableInsert. The write methods load the
 * entity with Find, change it, pass its JSON to DbLog and then call SaveChanges. They return an
 * empty string on success and a message string otherwise.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System.Data;

namespace Elojegyzes;

public partial class AdminService
{
    /// <summary>
    /// Null means either that no row has this unit id or that the query failed, and callers cannot
    /// tell which.
    /// </summary>
    public EgyKarbStEmailRec? EgysStEmail(decimal Fi_Egyseg)
    {
        try
        {
            return db.EGYSEG_PLUSZ
                .Where(e => e.IF_EGYSEG == Fi_Egyseg)
                .Select(e => new { e.IF_EGYSEG, e.STANDARD_EMAIL })
                .Select(s => new EgyKarbStEmailRec(s.IF_EGYSEG, s.STANDARD_EMAIL))
                .FirstOrDefault();
        }
        catch (DbUpdateException ex) { LogTableInsert("EgysStEmail", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo()); }
        catch (Exception ex) { LogTableInsert("EgysStEmail", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo()); }
        return null;
    }

    public string StandardEmailSave(decimal Id_Egyseg, string StandardEmail)
    {
        // Find looks up by primary key, so an existing row for the unit is updated, and the else
        // branch creates one when none exists. After a successful first save, a second call with
        // the same id updates that row rather than adding another.
        var e = db.EGYSEG_PLUSZ.Find(Id_Egyseg);

        if (e != null)
        {
            e.STANDARD_EMAIL = StandardEmail;

            try
            {
                DbLog("EGYSEG_PLUSZ|" + Id_Egyseg.ToString(), "SAVE", JsonConvert.SerializeObject(e), "StandardEmailSave");
                db.SaveChanges();
                return "";
            }
            catch (DbUpdateException ex)
            {
                LogTableInsert("StandardEmailSave", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
                return Cc("Nem sikerült a mentés.");
            }
            catch (Exception ex)
            {
                LogTableInsert("StandardEmailSave", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
                return Cc("Nem sikerült a mentés.");
            }
        }
        else
        {
            var ujEgyseg = new EGYSEG_PLUSZ
            {
                IF_EGYSEG = Id_Egyseg,
                STANDARD_EMAIL = StandardEmail
            };

            // Add only marks the new row for insertion. The SaveChanges call below performs the
            // insert.
            db.EGYSEG_PLUSZ.Add(ujEgyseg);

            try
            {
                DbLog("EGYSEG_PLUSZ|" + Id_Egyseg.ToString(), "SAVE", JsonConvert.SerializeObject(ujEgyseg), "StandardEmailSave");
                db.SaveChanges();
                return "";
            }
            catch (DbUpdateException ex)
            {
                LogTableInsert("StandardEmailSave", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
                return Cc("Nem sikerült a mentés.");
            }
            catch (Exception ex)
            {
                LogTableInsert("StandardEmailSave", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
                return Cc("Nem sikerült a mentés.");
            }
        }
    }


    /// <summary>
    /// Returns the record's id with its arrival and departure times, or null if no row matches or
    /// the query throws.
    /// </summary>
    public IdoJavRec? HistIdoJav(decimal Id_History)
    {
        try
        {
            return db.HISTORY
            .Where(h => h.ID_HISTORY == Id_History)
            .Select(h => new IdoJavRec(h.ID_HISTORY, h.ERKEZESIDO, h.TAVOZASIDO))
            .FirstOrDefault();
        }
        catch (DbUpdateException e) { LogTableInsert("HistIdoJav", "select", e.InnerException?.Message ?? e.Message, GetKezelo()); }
        catch (Exception e) { LogTableInsert("HistIdoJav", "select", e.InnerException?.Message ?? e.Message, GetKezelo()); }
        return null;
    }

    public string IdoJavSave(IdoJavRec s)
    {
        var h = db.HISTORY.Find(s.Id_History);

        if (h != null)
        {
            // ErkIdo must hold a value, because .Value throws InvalidOperationException on null.
            // That happens outside the try block, so the exception reaches the caller instead of
            // becoming a message. A null TavIdo clears the departure time.
            h.ERKEZESIDO = s.ErkIdo.Value;
            h.TAVOZASIDO = s.TavIdo;

            try
            {
                DbLog("HISTORY|" + s.Id_History.ToString(), "SAVE", JsonConvert.SerializeObject(h), "IdoJavSave");
                db.SaveChanges();
                return "";
            }
            catch (DbUpdateException ex) { LogTableInsert("IdoJavSave", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo()); return Cc("Nem sikerült a mentés."); }
            catch (Exception ex) { LogTableInsert("IdoJavSave", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo()); return Cc("Nem sikerült a mentés."); }
        }
        else return N("Nem található a history rekord!");
    }

    public string EsemZaras(decimal Id_Esem)
    {
        var h = db.HISTORY.Find(Id_Esem);

        if (h != null)
        {
            // Closing requires a recorded departure time. A row whose TAVOZASIDO is null is left
            // unchanged and a message is returned.
            if (h.TAVOZASIDO == null) return "Előbb távozatatni kell a beteget!";

            h.HISTLEZARVA = "I";

            try
            {
                DbLog("HISTORY|" + Id_Esem.ToString(), "SAVE", JsonConvert.SerializeObject(h), "EsemZaras");
                db.SaveChanges();
                return "";
            }
            catch (Exception ex) { return ex.Message; }
        }
        else { return "Nem található az esemény!"; }
    }
}
