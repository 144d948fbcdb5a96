/*
 * Copies examination-type links from a chosen set of RENDELESI_IDOK slots onto the matching slots
 * of one unit, on each selected weekday, for a given number of weeks, all inside one database
 * transaction. It first clears every RENDELESI_IDOK_VIZSGALAT row tied to the unit's slots on each
 * target day and saves those deletions. It then places each chosen slot's time of day on each
 * target date, looks for a unit slot with the same start and end, and adds a link unless one with
 * that type already exists. An empty string means success; a DbUpdateException is logged and a
 * message is returned instead.
 */
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elojegyzes
{
    public partial class AdminService
    {
        /// <summary>
        /// NumberOfWeeks is compared against an int counter, so zero or a negative value produces
        /// no target dates, and both passes then do nothing.
        /// </summary>
        public string SaveRendelesiIdokVizsgalat(decimal Id_Egyseg, decimal Id_V_Tipus, decimal NumberOfWeeks, string[] SelectedDays, List<RendIdoData> RendidoIds, DateTime Kezd)
        {
            // Every link row added below stores this fixed value.
            int beteg = 1;
            try
            {
                // The transaction is disposed when the method exits, so any exit before Commit
                // leaves nothing written by this method committed.
                using var transaction = db.Database.BeginTransaction();
                decimal[] selectedRendidoIds = new decimal[] { };
                decimal[] selectedRendidoIds_TIP = new decimal[] { };
                // A null or empty list leaves both arrays empty, which sends the slot lookup into
                // the else branch below.
                if (RendidoIds != null)
                    if (RendidoIds.Count() != 0)
                    {
                        selectedRendidoIds = RendidoIds.Select(x => x.Id).ToArray();
                        selectedRendidoIds_TIP = RendidoIds.Select(x => x.Id_V_Tip).ToArray();
                    }

                var selectedDays = ParseSelectedDays(SelectedDays);

                // The check runs before anything is deleted, so an empty day selection changes no
                // data.
                if (selectedDays.Count == 0)
                {
                    return "No days selected for generation.";
                }
                var selectedRendidoak = new List<GetRendidoVizsgTempRec>();

                // The else branch matches only rows whose ID_RENDIDO is -1.
                if (selectedRendidoIds.Count() > 0)
                {
                    // The hash set is used inside the query's Contains so that the lookup runs as
                    // a single query.
                    var rIds = selectedRendidoIds.ToHashSet();

                    selectedRendidoak = db.RENDELESI_IDOK
                        .Where(r => rIds.Contains(r.ID_RENDIDO))
                        .Select(r => new GetRendidoVizsgTempRec(r.ID_RENDIDO, r.KEZD, r.VEGE, (decimal)r.OSZTAS, r.FI_ELOMOD, (decimal)r.FI_EGYSEG!, r.KIIRAS, r.BETEG, r.NET))
                        .ToList();
                }
                else
                {
                    selectedRendidoak = db.RENDELESI_IDOK
                        .Where(r => r.ID_RENDIDO == -1)
                        .Select(r => new GetRendidoVizsgTempRec(r.ID_RENDIDO, r.KEZD, r.VEGE, (decimal)r.OSZTAS, r.FI_ELOMOD, (decimal)r.FI_EGYSEG!, r.KIIRAS, r.BETEG, r.NET))
                        .ToList();
                }

                // currentDate is midnight of Kezd, and endDate is 23:59 of that same day, built by
                // formatting Kezd and parsing the text back.
                DateTime currentDate = Kezd.Date; // Start from the specified date
                var endDate = DateTime.Parse(Kezd.ToString("yyyy.MM.dd 23:59"));

                // --- 1. WIPE EXISTING VIZSGALAT (PREPROCESSING) ---
                // Ki kell gyűjteni az összes ID_RENDIDO-t, ami éppen a cél dátumokon van.
                var idsInRange = db.RENDELESI_IDOK
                    .Where(r => r.KEZD > Kezd &&
                                r.VEGE < endDate &&
                                r.FI_EGYSEG == (decimal?)Id_Egyseg
                                )
                    .Select(r => r.ID_RENDIDO)
                    .ToHashSet();

                var idsInRanges = db.RENDELESI_IDOK.Join(db.RENDELESI_IDOK_VIZSGALAT,
                                                        r => r.ID_RENDIDO,
                                                        v => v.IF_RENDIDO,
                                                        (r,v) => new { r= r, v = v })
                                                    .Where(r => r.r.KEZD > Kezd &&
                                                                r.r.VEGE < endDate &&
                                                                r.r.FI_EGYSEG == (decimal?)Id_Egyseg)
                                                    .Select(r => new
                                                    {
                                                        Vizsgalat = (r.v != null) ? r.v.IF_V_TIPUS : 0,
                                                        KEZD = (r.r != null) ? (DateTime?)r.r.KEZD : null,
                                                        VEGE = (r.r != null) ? (DateTime?)r.r.VEGE : null,
                                                        FI_EGYSEG = (r.r != null) ? r.r.FI_EGYSEG: null,
                                                        ID_RENDIDO = (r.v != null) ? r.v.IF_RENDIDO : 0
                                                    }).ToList();

                // idVTipR collects the ids of target slots that received a new link, and
                // idVTipR_delete collects those that already had one.
                List<decimal> idVTipR = new List<decimal>();
                List<decimal> idVTipR_delete = new List<decimal>();

                foreach (var day in selectedDays)
                {
                    // Both passes make this same call for each day, so they work on identical
                    // target dates.
                    var nextOccurrence = GetNextOccurrenceOfDayWORemove(Id_Egyseg, currentDate, day);
                    for (int i = 0; i < NumberOfWeeks; i++)
                    {
                        // For example, a first occurrence on the 3rd with NumberOfWeeks 3 gives
                        // target dates of the 3rd, the 10th and the 17th.
                        var targetDate = nextOccurrence.AddDays(7 * i);
                        var tergetEndDate = targetDate.AddDays(1);


                        // This covers the unit's slots that start at or after targetDate and end
                        // before the same time on the next day.
                        var idsToDelete = db.RENDELESI_IDOK
                        .Where(de => de.KEZD >= targetDate &&
                                    de.VEGE < tergetEndDate &&
                                    de.FI_EGYSEG == (decimal?)Id_Egyseg)
                        .Select(de => de.ID_RENDIDO)
                        .ToHashSet();


                        var itemsToRemove = db.RENDELESI_IDOK_VIZSGALAT
                            .Where(r => idsToDelete.Contains(r.IF_RENDIDO))
                            .ToList();

                        // RemoveRange only marks the rows for deletion; they are written by the
                        // SaveChanges call that follows the loops.
                        db.RENDELESI_IDOK_VIZSGALAT.RemoveRange(itemsToRemove);
                    }
                }
                // Saving here means the database check before each insert no longer sees the rows
                // that were just wiped.
                db.SaveChanges(); // Save the deletes of the vizsgalatok
                // --- 2. GENERATION LOOP ---
                foreach (var day in selectedDays)
                {
                    var nextOccurrence = GetNextOccurrenceOfDayWORemove(Id_Egyseg, currentDate, day);
                    for (int i = 0; i < NumberOfWeeks; i++)
                    {
                        var targetDate = nextOccurrence.AddDays(7 * i);
                        foreach (var rendido in selectedRendidoak)
                        {
                            // 1. Calculate the target timestamps
                            var targetStart = targetDate.Date.Add(rendido.KEZD.TimeOfDay);
                            // Only the time of day is taken from the template slot. A template
                            // slot from 08:30 to 09:00, placed on the 10th, gives 10th 08:30 to
                            // 10th 09:00.
                            var targetEnd = targetDate.Date.Add(rendido.VEGE.TimeOfDay);

                            // 2. Check if any existing rendido_idok conflicts with this timeframe
                            var existingRendido = db.RENDELESI_IDOK
                                .Where(r => r.FI_EGYSEG == (decimal?)Id_Egyseg &&
                                            r.KEZD >= targetStart &&
                                            r.KEZD < targetStart.AddMinutes(1) && // 1. Copy Start Point
                                            r.VEGE >= targetEnd.AddSeconds(-1) &&
                                            r.VEGE <= targetEnd.AddSeconds(1)    // 2. Copy End Point
                                            )
                                .FirstOrDefault();
                            // A unit slot matches when its start falls in the minute from
                            // targetStart and its end lies within one second of targetEnd. With no
                            // match, nothing is added.
                            if (existingRendido != null)
                            {
                                var id_ = rendido.ID_RENDIDO;
                                // The type is looked up by the template slot's id in the pre-wipe
                                // snapshot. When the result is null or 0, the caller's Id_V_Tipus
                                // is used instead.
                                var idVTip = idsInRanges?.FirstOrDefault(m => m.ID_RENDIDO == id_)?.Vizsgalat;
                                if (idVTip == null)
                                    idVTip = Id_V_Tipus;
                                if (idVTip == 0)
                                    idVTip = Id_V_Tipus;
                                // 3. Add vizsgalat with the ID of the conflicting rendido
                                if (!db.RENDELESI_IDOK_VIZSGALAT.Any(v => v.IF_RENDIDO == existingRendido.ID_RENDIDO && v.IF_V_TIPUS == idVTip) &&
                                    !db.RENDELESI_IDOK_VIZSGALAT.Local.Any(v => v.IF_RENDIDO == existingRendido.ID_RENDIDO && v.IF_V_TIPUS == idVTip))
                                {
                                    // This row is added only if neither the database nor the
                                    // unsaved Local set already holds this slot and type. Two
                                    // template slots that land on the same target slot with the
                                    // same type therefore give one row.
                                    db.RENDELESI_IDOK_VIZSGALAT.Add(new RENDELESI_IDOK_VIZSGALAT
                                    {
                                        IF_RENDIDO = existingRendido.ID_RENDIDO, // <--- This is the point of conflict
                                        IF_V_TIPUS = (decimal)idVTip,
                                        beteg = beteg
                                    });
                                    idVTipR.Add(existingRendido.ID_RENDIDO);
                                }
                                else idVTipR_delete.Add(existingRendido.ID_RENDIDO);

                            }
                        }
                    }
                }

                // The inserts and the earlier deletions are committed together, so the deletions
                // only take effect when the whole run succeeds.
                db.SaveChanges();
                transaction.Commit();
                return "";
            }
            catch (DbUpdateException ex)
            {
                // The inner exception's message is logged when there is one; otherwise the outer
                // message is logged. The transaction is left uncommitted.
                LogTableInsert("SaveRendelesiIdokVizsgalat", "save", ex.InnerException?.Message ?? ex.Message, GetKezelo());
                return Cc("Nem sikerült a mentés.");
            }
        }
    }
}
