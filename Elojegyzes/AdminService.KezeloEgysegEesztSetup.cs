/*
 * Administrative routines for units: syncing the units linked to a Kezelo id with a submitted id
 * list, building dropdown lists of service and document types, updating per-unit setup fields, and
 * building a month calendar grid for one unit. Each write is passed to DbLog and then committed
 * with its own SaveChanges. On any failure the error goes to LogTableInsert and a message string
 * comes back. Success returns an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using static Elojegyzes.Models.Model;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes;

public partial class AdminService
{
    /// <summary>
    /// Example: linked units {1,2,3} with idsToSave [2,4] deletes the rows for 1 and 3 and adds 4.
    /// The three steps commit separately, so a later failure leaves the earlier deletions saved.
    /// </summary>
    public string KezeloEgysegSave(int[] idsToSave, decimal Id_Kezelo)
    {
        // The ints are converted to decimal so the set can be compared with the decimal IF_EGYSEG
        // column. Duplicate ids collapse here.
        var ids = new HashSet<decimal>(idsToSave.Select(s => (decimal)s));
        // These are the units linked now but absent from the new list. The set is built once,
        // before any deletion, and both delete steps reuse it.
        var ertek2 = db.EGYSKEZEL.Where(e => e.IF_KEZELO == Id_Kezelo && !ids.Contains(e.IF_EGYSEG)).Select(e => e.IF_EGYSEG).ToHashSet();
        try
        {
            // EGYSKEZJOG rows for the dropped units are removed and saved before the EGYSKEZEL
            // links themselves.
            var del = db.EGYSKEZJOG.Where(k => k.IF_KEZELO == Id_Kezelo && ertek2.Contains(k.IF_EGYSEG)).ToList();
            db.EGYSKEZJOG.RemoveRange(del);
            // The removed rows are serialized for the log before SaveChanges runs.
            DbLog("EGYSKEZJOG|" + Id_Kezelo, "DEL", Newtonsoft.Json.JsonConvert.SerializeObject(del), "KezeloSzamlaSave-EGYSKEZJOG");
            db.SaveChanges();
        }
        catch (DbUpdateException exd)
        {
            LogTableInsert("KezeloEgysegSave2", "del", exd.InnerException?.Message ?? exd.Message, GetKezelo());
            return Cc("Nem sikerült a mentés.");
        }
        catch (Exception exc)
        {
            LogTableInsert("KezeloEgysegSave2", "del", exc.InnerException?.Message ?? exc.Message, GetKezelo());
            return Cc("Nem sikerült a mentés.");
        }
        try
        {
            var torlendoEgyseg = db.EGYSKEZEL.Where(k => k.IF_KEZELO == Id_Kezelo && ertek2.Contains(k.IF_EGYSEG)).ToList();
            db.EGYSKEZEL.RemoveRange(torlendoEgyseg);
            DbLog("EGYSKEZEL|" + Id_Kezelo, "DEL", Newtonsoft.Json.JsonConvert.SerializeObject(torlendoEgyseg), "KezeloSzamlaSave-EGYSKEZEL");
            db.SaveChanges();
        }
        catch (DbUpdateException exd)
        {
            LogTableInsert("KezeloEgysegSave1", "del", exd.InnerException?.Message ?? exd.Message, GetKezelo());
            return Cc("Nem sikerült a mentés.");
        }
        catch (Exception exc)
        {
            LogTableInsert("KezeloEgysegSave1", "del", exc.InnerException?.Message ?? exc.Message, GetKezelo());
            return Cc("Nem sikerült a mentés.");
        }
        // This loops over the raw array, not the set. A repeated id finds the row saved on its
        // first pass and is skipped.
        foreach (var id in idsToSave)
        {
            // An id is inserted only if no link exists yet. Ids that are already linked stay
            // untouched.
            if (db.EGYSKEZEL.Where(w => w.IF_EGYSEG == id && w.IF_KEZELO == Id_Kezelo).Count() == 0)
            {
                var uj = new EGYSKEZEL();
                uj.IF_KEZELO = Id_Kezelo;
                uj.IF_EGYSEG = id;
                db.EGYSKEZEL.Add(uj);
                try
                {
                    DbLog("EGYSKEZEL|" + Id_Kezelo, "SAVE", Newtonsoft.Json.JsonConvert.SerializeObject(uj), "KezeloSzamlaSave");
                    db.SaveChanges();
                }
                catch (DbUpdateException exd)
                {
                    LogTableInsert("KezeloEgysegSave", "save", exd.InnerException?.Message ?? exd.Message, GetKezelo());
                    return Cc("Nem sikerült a mentés.");
                }
                catch (Exception exc)
                {
                    LogTableInsert("KezeloEgysegSave", "save", exc.InnerException?.Message ?? exc.Message, GetKezelo());
                    return Cc("Nem sikerült a mentés.");
                }
            }
        }
        return "";
    }
    public List<SelectListItem> DD_EgysEESZTSetupSzolgTip()
    {
        List<SelectListItem> szolgTipus = new List<SelectListItem>();
        // Only rows flagged "I" qualify. The current time must fall between KEZD and VEGE, and
        // MEGJELENITHETO must already have passed. Results are ordered by KOD and shown as "KOD -
        // MEGNEVEZES".
        var dtRec = db.EESZT_T_SZOLGALTATAS_TIPUS.Where(t => t.AKTIV =="I"&& t.KEZD <= DateTime.Now && t.VEGE >= DateTime.Now && t.MEGJELENITHETO <= DateTime.Now).OrderBy(t => t.KOD)
                .Select(t => new EgysEESZTSetupSzolgTipRec(t.KOD, t.MEGNEVEZES)).ToList();
        for (int i = 0; i < dtRec.Count; i++)
        {
            szolgTipus.Add(new SelectListItem { Value = dtRec[i].KOD, Text = dtRec[i].KOD + " - " + dtRec[i].MEGNEVEZES });
        }
        return szolgTipus;
    }
    public List<SelectListItem> DD_EgysEESZTSetuDokTip()
    {
        List<SelectListItem> dokTipus = new List<SelectListItem>();
        // Rows with an empty KOD are left out. No ordering is applied, and the same record type as
        // the service list carries the values.
        var dtRec = db.EESZT_T_DOKUMENTUM_TIPUS.Where(t => t.KOD != "")
                .Select(t => new EgysEESZTSetupSzolgTipRec(t.KOD, t.MEGNEVEZES)).ToList();
        for (int i = 0; i < dtRec.Count; i++)
        {
            dokTipus.Add(new SelectListItem { Value = dtRec[i].KOD, Text = dtRec[i].KOD + " - " + dtRec[i].MEGNEVEZES });
        }
        return dokTipus;
    }
    public string EgysegEesztSetupSave(List<EgysEesztSetupKarbRec> list)
    {
        // Items are saved one at a time. A missing unit stops the loop, but items saved before it
        // stay committed.
        foreach (var item in list)
        {
            // Find looks the row up by primary key. Every listed setup field is then overwritten,
            // including with null values.
            EGYSEG_PLUSZ? pl = db.EGYSEG_PLUSZ.Find(item.IF_EGYSEG);
            if (pl == null) { return N("Nem található az egység: ") + item.IF_EGYSEG; }
            pl.EESZT_INTKOD = item.EESZT_INTKOD;
            pl.EESZT_INTNEV = item.EESZT_INTNEV;
            pl.EESZT_INTCIM = item.EESZT_INTCIM;
            pl.EESZT_INTTEL = item.EESZT_INTTEL;
            pl.IRSZ = item.IRSZ;
            pl.TELEPULES = item.TELEPULES;
            pl.CIM = item.CIM;
            pl.EESZT_SZOLGALTATAS = item.EESZT_SZOLGALTATAS;
            pl.EHR_TIPUS = item.EHR_TIPUS;
            try
            {
                DbLog("EGYSEG_PLUSZ|" + item.IF_EGYSEG, "SAVE", Newtonsoft.Json.JsonConvert.SerializeObject(pl), "EgysegEesztSetupSave");
                db.SaveChanges();
            }
            catch (DbUpdateException exd)
            {
                LogTableInsert("EgysegEesztSetupSave", "save", exd.InnerException?.Message ?? exd.Message, GetKezelo());
                return Cc("Nem sikerült a mentés.");
            }
            catch (Exception exc)
            {
                LogTableInsert("EgysegEesztSetupSave", "save", exc.InnerException?.Message ?? exc.Message, GetKezelo());
                return Cc("Nem sikerült a mentés.");
            }
        }
        return "";
    }

    //START EGYSEG NAPTAR
    public List<CalendarView> GetCalendarEgysegViews(DateTime kezd, List<AktivRendidoRec> list, string tipus, decimal egysegId, string hova)
    {
        // Builds a Monday-start grid of 35 or 42 day cells covering the month of kezd. Each cell
        // gets a style string for display.
        decimal szamid = egysegId;
        int year = kezd.Year;
        int month = kezd.Month;
        int HowManyDayInMonth = DateTime.DaysInMonth(year, month);
        DateTime d1 = new DateTime(year, month, 1);
        DateTime d2 = new DateTime(year, month, HowManyDayInMonth);
        // The end bound is moved to 23:59 of the last day, so times later on that day still count
        // as inside the month.
        d2 = DateTime.Parse(d2.ToString("yyyy.MM.dd") + " 23:59");
        // kk is the number of leading days taken from the previous month. If the 1st has Hungarian
        // weekday 3, kk is 2 and the grid starts two days earlier.
        int kk = GetHungarianDayOfWeek(d1) - 1;
        DateTime lepes = d1.AddDays(kk * (-1));
        // Example: kk = 6 and 31 days gives 37 > 35, so six weeks (42 cells) are needed; otherwise
        // five weeks suffice.
        int cellak = (kk + HowManyDayInMonth) > 35 ? 42 : 35;
        // Opening days for the whole grid span are loaded once and passed to every cell.
        var rend = db.Rendelesi_Nap.Where(t => t.Kezd >= lepes && t.Kezd <= lepes.AddDays(cellak) && t.EgysegId == egysegId)
                .Select(t => new Rendelesi_Nap { Id = t.Id, Kezd = t.Kezd, Vege = t.Vege, Foglalt = t.Foglalt, Szabad = t.Szabad, DolgozoId = t.DolgozoId, Nap = t.Nap, Idopont = t.Idopont, StartDatum = t.StartDatum, StopDatum = t.StopDatum, FI_KEZELOSZOBA = t.FI_KEZELOSZOBA, EgysegId = t.EgysegId }).ToList();
        var calendarView = new List<CalendarView>();
        string ss;
        for (int i = 1; i <= cellak; i++)
        {
            ss = "border: 1px solid black;border-radius: 20px;";
            // Days before or after the month are drawn with faded text.
            if (lepes < d1) { ss = ss + "color:rgb(0,0,0,.2);"; }
            if (lepes > d2) { ss = ss + "color:rgb(0,0,0,.2);"; }
            // A day covered by no list entry for this unit gets a white background. Otherwise
            // FoglalasSzineEgyseg picks the colour from the preloaded opening days.
            if (list.Where(w => w.KezdTol <= lepes && w.KezdIg >= lepes && w.IF_EGYSEG == egysegId).Count() == 0) { ss = ss + "background:rgb(255,255,255);"; }
            else { ss = ss + FoglalasSzineEgyseg(egysegId, lepes, rend); }
            calendarView.Add(new CalendarView(lepes.Day, lepes, GetHungarianDayOfWeek(lepes).ToString(), ss, d1, d2, tipus, egysegId, hova));
            // The date advances one day per cell, so the last cell is lepes + cellak - 1.
            lepes = lepes.AddDays(1);
        }
        return calendarView;
    }
    //END EGYSEG NAPTAR
}
