using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elojegyzes
{
    public partial class AdminService
    {
        /// <summary>
        /// Retrieves the raw list of time intervals from the DB and returns them grouped.
        /// </summary>
        public List<GroupedInterval> RendelesiIdokList(decimal Id_Egyseg, DateTime Kezd, DateTime Vege)
        {
            try
            {
				// A zero-length range is widened to one full day, so passing the same date twice
				// lists that day's slots.
				if (Kezd == Vege)
					Vege = Vege.AddDays(1);
                var rendidok = new List<DateTimeInterval>();

                // Fetch from DB, ordering by KEZD
                rendidok = db.RENDELESI_IDOK
                    .Where(r =>
                                r.FI_EGYSEG == Id_Egyseg &&
                                r.KEZD > Kezd &&
			                    r.VEGE < Vege)
                    .OrderBy(r => r.KEZD)
                    .Select(r => new DateTimeInterval(
			r.KEZD,
			r.VEGE,
			r.FI_ELOMOD,
			r.BETEG.Value
			))
                    .ToList();
                // The bounds here are strict, so a slot starting exactly at Kezd or ending exactly
                // at Vege is left out. The Rendelesi_Nap queries include both ends.
                return (RendelesiIdokList(rendidok));
            }
            catch (DbUpdateException e)
            {
                LogTableInsert("RendelesiIdokList", "select", e.InnerException?.Message ?? e.Message, GetKezelo());
            }
            catch (Exception e)
            {
                LogTableInsert("RendelesiIdokList", "select", e.InnerException?.Message ?? e.Message, GetKezelo());
            }
            // On any failure the error is logged and null is returned. When no rows match, the
            // result is an empty list instead, so callers must handle both.
            return null;
        }

        /// <summary>
        /// Retrieves the raw list of time intervals from the DB and returns them grouped.
        /// </summary>
        public List<GroupedInterval> RendelesiIdoAkt(decimal Orvos, DateTime Kezd, DateTime Vege)
        {
            try
            {
				if (Kezd == Vege)
					Vege = Vege.AddDays(1);
                var rendidok = new List<DateTimeInterval>();

                // Fetch from DB, ordering by Kezd
                rendidok = db.Rendelesi_Nap
                    .Where(r => 
					            r.DolgozoId == Orvos && 
								r.Kezd >= Kezd && 
				                r.Vege <= Vege)
                    .OrderBy(r => r.Kezd)
					.Select(r => new DateTimeInterval(
			r.Kezd,
			r.Vege,
			"",
			0
			))
                    .ToList();
                return (RendelesiIdokList(rendidok));
            }
            catch (DbUpdateException e)
            {
                LogTableInsert("RendelesiIdoAkt", "select", e.InnerException?.Message ?? e.Message, GetKezelo());
            }
            catch (Exception e)
            {
                LogTableInsert("RendelesiIdoAkt", "select", e.InnerException?.Message ?? e.Message, GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// Retrieves the raw list of time intervals from the DB and returns them grouped.
        /// </summary>
        public List<GroupedInterval> RendelesiIdoAktEgyseg(decimal Egyseg, DateTime Kezd, DateTime Vege)
        {
            try
            {
				if (Kezd == Vege)
					Vege = Vege.AddDays(1);
                var rendidok = new List<DateTimeInterval>();

                // Fetch from DB, ordering by Kezd
                rendidok = db.Rendelesi_Nap
                    .Where(r => 
					            r.EgysegId == Egyseg && 
								r.Kezd >= Kezd && 
				                r.Vege <= Vege)
                    .OrderBy(r => r.Kezd)
					.Select(r => new DateTimeInterval(
			r.Kezd,
			r.Vege,
			"",
			0
			))
                    .ToList();
                return (RendelesiIdokList(rendidok));
            }
            catch (DbUpdateException e)
            {
                LogTableInsert("RendelesiIdoAktEgyseg", "select", e.InnerException?.Message ?? e.Message, GetKezelo());
            }
            catch (Exception e)
            {
                LogTableInsert("RendelesiIdoAktEgyseg", "select", e.InnerException?.Message ?? e.Message, GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// Groups consecutive time intervals of equal length and the same booking mode.
        /// </summary>
        public List<GroupedInterval> RendelesiIdokList(List<DateTimeInterval> rendidok)
        {
            var grouped = new List<GroupedInterval>();

            if (rendidok == null || rendidok.Count == 0)
                return grouped;

            // Initialize our working interval for grouping
            var start = rendidok[0].StartDate;
            var end = rendidok[0].EndDate;
            // Slot ends are stored one second short, for example 16:00:00 to 16:29:59. That is why
            // the length is measured with a second added back: this slot gives 30.
            var prevIntervalMinutes = GetIntervalMinutes(rendidok[0]);
            var currentElomod = rendidok[0].Elomod;
            // Looked up once per group, since every slot in a group has the same booking mode. If
            // no matching row exists, the text is null.
            var elomodText = db.ELO_MOD_EGYEDI.Where(w => w.ID_ELOMOD == currentElomod)
                                               .Select(s => s.MEGNEVEZES)
                                               .FirstOrDefault();
            var betegszam = rendidok[0].BetegSzam.Value;
            // Loop through each DB interval in the sorted list
            for (int i = 1; i < rendidok.Count; i++)
            {
                var thisStart = rendidok[i].StartDate;
                var thisIntervalMinutes = GetIntervalMinutes(rendidok[i]);

                // Gaps are checked against the previous slot, but lengths are checked against the
                // group's first slot, because prevIntervalMinutes changes only when a new group
                // starts.
                bool isConsecutive = IsConsecutive(rendidok[i - 1].EndDate, thisStart);
                bool sameInterval = (thisIntervalMinutes == prevIntervalMinutes);
                bool sameElomod = (rendidok[i].Elomod == currentElomod);

                // Check if we can keep extending the current group
                if (isConsecutive && sameInterval && sameElomod)
                {
                    // Just extend 'end' to the newest interval's end
                    end = rendidok[i].EndDate;
                }
                else
                {
                    // finalize the old group
                    grouped.Add(new GroupedInterval
                    {
                        StartDate = start,
                        EndDate = end,
                        IntervalInMinutes = prevIntervalMinutes,
                        Elomod = elomodText,
                        BetegSzam = betegszam
                    });

                    // Start a new group
                    start = rendidok[i].StartDate;
                    end = rendidok[i].EndDate;
                    prevIntervalMinutes = thisIntervalMinutes;
                    currentElomod = rendidok[i].Elomod;
                    // This costs one query for each new group, so a day with many alternating
                    // modes makes many round trips.
                    elomodText = db.ELO_MOD_EGYEDI.Where(w => w.ID_ELOMOD == currentElomod)
                                               .Select(s => s.MEGNEVEZES)
                                               .FirstOrDefault();
                    betegszam = rendidok[i].BetegSzam.Value;
                }
            }

            // Add the final group at the end
            grouped.Add(new GroupedInterval
            {
                StartDate = start,
                EndDate = end,
                IntervalInMinutes = prevIntervalMinutes,
                Elomod = elomodText,
				BetegSzam = betegszam
            });

            return grouped;
        }

        /// <summary>
        /// Calculates the integer minutes for a single DB interval (rounded).
        /// </summary>
        private int GetIntervalMinutes(DateTimeInterval interval)
        {
            // (EndDate - StartDate) => TimeSpan
            var timeSpan = interval.EndDate.AddSeconds(1) - interval.StartDate;
            // e.g. 29.8333 => 30, 30.4 => 30
            return (int)Math.Round(timeSpan.TotalMinutes);
        }

        /// <summary>
        /// Two slots are back-to-back if the second starts exactly at the first one's end or one
        /// second after it. This covers both the ...:59:59 and the exact-boundary end styles. A
        /// longer gap breaks the group.
        /// </summary>
        private bool IsConsecutive(DateTime previousEnd, DateTime currentStart)
        {
            // If exactly equal, that's definitely consecutive
            if (previousEnd == currentStart)
                return true;

            // If previousEnd is 16:59:59 and currentStart is 17:00:00, => also consecutive
            return currentStart == previousEnd.AddSeconds(1);
        }

        public string RendIdokDelete(decimal Id_Egyseg, DateTime Kezd, DateTime Vege)
        {
            List<RENDELESI_IDOK> rendeles;

            // Fetch from DB
            rendeles = db.RENDELESI_IDOK
                .Where(w =>
                     w.FI_EGYSEG == Id_Egyseg &&
                     w.KEZD >= Kezd &&
                     w.VEGE <= Vege)
                .ToList();

            // The removals are only tracked at this point. Nothing is deleted until SaveChanges
            // succeeds.
            db.RENDELESI_IDOK.RemoveRange(rendeles);
            try
            {
                // The rows are serialized before SaveChanges, so the log holds the full content of
                // what is being deleted.
                DbLog($"RENDELESI_IDOK|{Id_Egyseg}", "DEL", JsonConvert.SerializeObject(rendeles), "EgysegEesztSetupDelete");
                db.SaveChanges();
                // An empty string means success. Any other value is a message for the user.
                return "";
            }
            catch (DbUpdateException e)
            {
                LogTableInsert("RendIdokDelete", "select", e.InnerException?.Message ?? e.Message, GetKezelo());
                return Cc("Nem sikerült a törlés.");
            }
            catch (Exception e)
            {
                LogTableInsert("RendIdokDelete", "select", e.InnerException?.Message ?? e.Message, GetKezelo());
                return Cc("Nem sikerült a törlés.");
            }
        }

        public string GenerateNewRendIdoSections(decimal Id_Egyseg, int hetekSzama, int Osztas, decimal BetegSzam, 
                                               string Fi_Elomod, string KezdIdo, string VegeIdo, string Net, 
                                               string Day, string[] selectedDaysOfWeek)
        {
            var sections = new RENDELESI_IDOK();
            // For Osztas = 30 this gives 1799, which is 30 minutes less one second when read as
            // seconds. It matches the ...:59 end convention that GetIntervalMinutes and
            // IsConsecutive allow for.
            int sectionMinutes = Osztas * 60 - 1;
            // This parses with the current culture and sits outside any try block, so an
            // unparsable Day throws to the caller.
            DateTime selected = DateTime.Parse(Day);

            // We'll parse the selected days to a consistent format (e.g., DayOfWeek values)
            var daysOfWeekToGenerate = ParseSelectedDays(selectedDaysOfWeek);

            // Nothing to generate without a selected day
            if (daysOfWeekToGenerate.Count == 0)
            {
                // This runs before anything is generated, so an empty or fully unrecognized
                // selection writes no slots.
                return "No days selected for generation.";
            }

            // For each enabled/selected day, generate appointments
            foreach (var dayOfWeek in daysOfWeekToGenerate)
            {
                // Find the date that corresponds to that day of the week, starting from 'selected'.
                DateTime currentBase = GetNextOccurrenceOfDay(Id_Egyseg, selected, dayOfWeek);

                // Now, generate sections for THIS single day
                string generationError = GenerateSectionsForSingleDay(
                    Id_Egyseg, 
                    hetekSzama, 
                    Osztas, 
                    BetegSzam, 
                    Fi_Elomod, 
                    KezdIdo, 
                    VegeIdo, 
                    Net, 
                    currentBase, 
                    sectionMinutes
                );

                // The first failing day stops the loop, and later weekdays in the list are not
                // processed.
                if (!string.IsNullOrEmpty(generationError))
                    return generationError;
            }

            return "";
        }

        /// <summary>
        /// Parse string[] of selected day names, e.g., ["Sunday", "Monday", ...]
        /// or numbers 1..7 (Monday..Sunday) into a distinct list of DayOfWeek.
        /// </summary>
        private List<DayOfWeek> ParseSelectedDays(string[] selectedDaysOfWeek)
        {
            var result = new List<DayOfWeek>();

            // Entries that are neither a day name nor 1..7 are skipped silently, with no error.
            foreach (var dayStr in selectedDaysOfWeek)
            {
                // Day names, e.g. "Sunday", "Monday", ...
                if (Enum.TryParse<DayOfWeek>(dayStr, true, out var parsedDay) && Enum.IsDefined(typeof(DayOfWeek), parsedDay))
                {
                    result.Add(parsedDay);
                }
                else
                {
                    // Numbers 1..7 => Mon..Sun; in .NET, DayOfWeek.Sunday = 0
                    if (int.TryParse(dayStr, out int dayNumber) && dayNumber >= 1 && dayNumber <= 7)
                    {
                        var dayOfWeek = (DayOfWeek)(dayNumber == 7 ? 0 : dayNumber);
                        result.Add(dayOfWeek);
                    }
                }
            }
            // Duplicates are dropped so a day listed twice, for example as "Monday" and "1", is
            // generated only once.
            return result.Distinct().ToList();
        }
    }
}
