/*
 * Copies one day's appointment slots for a unit onto chosen weekdays in the following weeks.
 * SaveRendelesiIdokTovabb first reads the unit's slots from the day of Kezd into memory. It then
 * deletes every slot, with its examinations and bookings, already on each target day. Finally it
 * inserts a copy of each source slot on those days. Both passes share one database transaction, so
 * the deletions only take effect if every insert also succeeds.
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
        /// Returns an empty string on success, "*" after a logged and rolled-back failure, a
        /// message when no day is selected, or the Cc result when a database update fails before
        /// the transaction starts.
        /// </summary>
        public string SaveRendelesiIdokTovabb(decimal Id_Egyseg, decimal NumberOfWeeks, string[] SelectedDays, DateTime Kezd, DateTime AlapKezdes)
        {

            string ret = "";
            try
            {
                List<DayOfWeek> selectedDaysOfWeek = ParseSelectedDays(SelectedDays);
                if (selectedDaysOfWeek.Count == 0)
                {
                    return "No days selected for generation.";
                }

                List<GetRendidoVizsgTempRec> DeletedItems = new List<GetRendidoVizsgTempRec>();

                // The upper bound is 23:59 on Kezd's day. Slots ending at or after that minute are
                // not copied.
                DateTime endDate = DateTime.Parse(Kezd.ToString("yyyy.MM.dd 23:59"));

                // ToList reads the source slots before any deletion. If a target day is the source
                // day itself, its slots are removed but can still be recreated from this list.
                DeletedItems = (from r in db.RENDELESI_IDOK
                                where
                                       r.KEZD >= Kezd
                                    && r.VEGE < endDate
                                    && r.FI_EGYSEG == Id_Egyseg
                                select new GetRendidoVizsgTempRec(
                                    r.ID_RENDIDO,
                                    r.KEZD,
                                    r.VEGE,
                                    (decimal)r.OSZTAS,
                                    r.FI_ELOMOD,
                                    (decimal)r.FI_EGYSEG,
                                    r.KIIRAS,
                                    r.BETEG,
                                    r.NET
                                )).ToList();

                // Only the date part of AlapKezdes is used as the starting point for finding each
                // weekday's first target date.
                DateTime downloadStart = AlapKezdes.Date;

                using var transaction = db.Database.BeginTransaction();

                try
                {

                    // Loop through each selected day
                    foreach (var dayOfWeek in selectedDaysOfWeek)
                    {
                        // Weekly target dates for this weekday are counted from this date.
                        DateTime nextOccurrenceDate = GetNextOccurrenceOfDayWORemove(Id_Egyseg, downloadStart, dayOfWeek);



                        // Generate entries for each week
                        for (int week = 0; week < NumberOfWeeks; week++)
                        {
                            // With a first date D and NumberOfWeeks 3, the targets are D, D+7 and
                            // D+14. A fractional value such as 2.5 also gives three weeks, and
                            // zero or less gives none.
                            var targetDate = nextOccurrenceDate.AddDays(7 * (week));
                            var tergetEndDate = targetDate.AddDays(1);


                            // Every slot of the unit that starts on or after targetDate and ends
                            // before the next day is cleared, whatever its times.
                            HashSet<decimal> idsToDelete = (from de in db.RENDELESI_IDOK where de.KEZD >= targetDate && de.VEGE < tergetEndDate && de.FI_EGYSEG == Id_Egyseg select de.ID_RENDIDO).ToHashSet();


                            // Examinations and bookings linked to the slots are removed together
                            // with the slots they point to.
                            var prevData = (from r in db.RENDELESI_IDOK_VIZSGALAT where idsToDelete.Contains(r.IF_RENDIDO) select r).ToList();

                            db.RENDELESI_IDOK_VIZSGALAT.RemoveRange(prevData);
                            db.ELOJEGYZETTEK.RemoveRange(db.ELOJEGYZETTEK.Where(e => idsToDelete.Contains((decimal)e.FI_RENDIDO)).ToList());

                            // Then remove the RENDELESI_IDOK entries
                            var prevDataIdo = (from r in db.RENDELESI_IDOK where idsToDelete.Contains(r.ID_RENDIDO) select r).ToList();
                            db.RENDELESI_IDOK.RemoveRange(prevDataIdo);
                        }
                    }
                    // One save applies all the deletions inside the open transaction. Nothing is
                    // committed until the insert pass has finished.
                    db.SaveChanges();


                }
                catch (DbUpdateException ex)
                {
                    // A failed delete rolls back, shows a popup and logs the error, then returns
                    // "*" without trying any inserts.
                    transaction.Rollback();
                    SetPop("Nem sikerült a törlés.");
                    LogTableInsert("SaveRendelesiIdokTovabb_Delete", "delete", (ex.InnerException?.Message ?? ex.Message), GetKezelo());
                    return "*";
                }
                catch (Exception e)
                {
                    transaction.Rollback();
                    SetPop("Nem sikerült a törlés.");
                    LogTableInsert("SaveRendelesiIdokTovabb_Delete", "delete", (e.InnerException?.Message ?? e.Message), GetKezelo());
                    return "*";
                }

                try
                {
                    // Loop through each selected day
                    foreach (var dayOfWeek in selectedDaysOfWeek)
                    {
                        // The insert pass works out the target dates in the same way as the
                        // deletion pass, so it fills the days that were just cleared.
                        DateTime nextOccurrenceDate = GetNextOccurrenceOfDayWORemove(Id_Egyseg, downloadStart, dayOfWeek);

                        // Generate entries for each week
                        for (int week = 0; week < NumberOfWeeks; week++)
                        {
                            // Calculate the date for this week
                            DateTime targetDate = nextOccurrenceDate.AddDays(7 * (week));

                            // Create entries for each time slot
                            foreach (var timeSlot in DeletedItems)
                            {
                                // Create the date+time combination
                                DateTime kezd = targetDate.Date.Add(timeSlot.KEZD.TimeOfDay);
                                // Only the time of day is kept from the source slot. For example,
                                // 08:00–08:20 on the source day becomes 08:00–08:20 on
                                // targetDate's date.
                                DateTime vege = targetDate.Date.Add(timeSlot.VEGE.TimeOfDay);


                                // The copy carries the source slot's unit, which the query limited
                                // to Id_Egyseg, along with its division, mode, label and flags. No
                                // ID is set, so the database assigns a new one.
                                var newRendelesiIdo = new RENDELESI_IDOK()
                                {
                                    KEZD = kezd,
                                    VEGE = vege,
                                    OSZTAS = timeSlot.OSZTAS,
                                    FI_ELOMOD = timeSlot.Fi_elomod,
                                    FI_EGYSEG = timeSlot.Idegyseg,
                                    KIIRAS = timeSlot.Kiiras,
                                    BETEG = timeSlot.beteg,
                                    NET = timeSlot.net
                                };

                                db.RENDELESI_IDOK.Add(newRendelesiIdo);
                                // Each slot is saved on its own. A failure part-way rolls back the
                                // deletions and the slots added so far, as the transaction is not committed.
                                db.SaveChanges();

                            }

                        }
                    }
                    // The deletions and all new slots become permanent together here.
                    transaction.Commit();
                    ret = "";
                }
                catch (DbUpdateException ex)
                {
                    // Rolling back here also undoes the deletions from the first pass, so the
                    // target days keep their earlier slots.
                    transaction.Rollback();
                    SetPop("Nem sikerült a törlés.");
                    LogTableInsert("SaveRendelesiIdokTovabb_Insert", "Insert", (ex.InnerException?.Message ?? ex.Message), GetKezelo());
                    ret = "*";
                }
                catch (Exception e)
                {
                    transaction.Rollback();
                    SetPop("Nem sikerült a törlés.");
                    LogTableInsert("SaveRendelesiIdokTovabb_Insert", "Insert", (e.InnerException?.Message ?? e.Message), GetKezelo());
                    ret = "*";
                }
            }
            catch (DbUpdateException ex)
            {
                // Only a DbUpdateException from the work before the transaction, such as the
                // source query, is caught here. Other exceptions from that part reach the caller.
                LogTableInsert("SaveRendelesiIdokVizsgalat", "save", (ex.InnerException?.Message ?? ex.Message), GetKezelo());
                ret = Cc("Nem sikerült a mentés.");
            }

            return ret;
        }

    }
}
