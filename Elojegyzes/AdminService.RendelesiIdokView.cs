/*
 * Deletes repeating consultation slots that match slots the user removed, and lists a unit's slots
 * and the examination types. DeleteMatchingRendIdoRecords looks at a window of whole weeks that
 * starts on the first deleted row's date. In that window it finds slots of the same unit on the
 * selected weekdays with the same start and end clock times. It removes the examination entries
 * linked to those slots, then the bookings on them and then the slots, logging before each save.
 * The read methods only project rows into records and do not change the data.
 */
using Elojegyzes.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace Elojegyzes
{
    public partial class AdminService
    {
        /// <summary>
        /// Returns an empty string on success and also when nothing matched. On any exception it
        /// logs the message and returns the text from Cc. A null or empty deletedRows makes no
        /// change.
        /// </summary>
        private string DeleteMatchingRendIdoRecords(decimal Id_Egyseg, List<RendIdoRowModifyRec> deletedRows, string[] selectedDays, int numberOfWeeks, bool everyOtherWeek)
        {
            try
            {
                if (deletedRows == null || deletedRows.Count == 0)
                    return "";

                // The first deleted row's date anchors the window for every row. With
                // numberOfWeeks = 3 the window is 21 days, and the end date is excluded.
                DateTime sourceDate = deletedRows[0].Kezd.Date;

                var targetDays = ParseSelectedDays(selectedDays);
                // This is used only when everyOtherWeek is true, and then it is always 2.
                int weekIncrement = everyOtherWeek ? 2 : 1;

                DateTime startDate = sourceDate;
                DateTime endDate = sourceDate.AddDays(7 * numberOfWeeks);

                var allMatchingIds = new List<decimal>();

                foreach (var deletedRow in deletedRows)
                {
                    // Only clock times are compared, so a slot starting at 08:00 and ending at
                    // 08:20 on any selected weekday in the window matches. With everyOtherWeek,
                    // weeks are counted from sourceDate: a slot 9 days later gives 9/7 = 1, which
                    // is odd, so it is skipped. A slot 15 days later gives 2, so it is kept. The
                    // deleted row's own id is excluded.
                    var kezdTime = deletedRow.Kezd.TimeOfDay;
                    var vegeTime = deletedRow.Vege.TimeOfDay;

                    // Unit, date range and id are filtered in the database. Weekday and time of
                    // day are matched in memory after the first ToList.
                    var matchingRecords = db.RENDELESI_IDOK
                        .Where(r => r.FI_EGYSEG == Id_Egyseg &&
                                    r.KEZD >= startDate && r.KEZD < endDate &&
                                    r.ID_RENDIDO != deletedRow.Id_Rendido)
                        .ToList()
                        .Where(r => targetDays.Contains(r.KEZD.DayOfWeek) &&
                                    r.KEZD.TimeOfDay == kezdTime &&
                                    r.VEGE.TimeOfDay == vegeTime &&
                                    (!everyOtherWeek || (r.KEZD.Date - sourceDate).Days / 7 % weekIncrement == 0))
                        .ToList();

                    allMatchingIds.AddRange(matchingRecords.Select(r => r.ID_RENDIDO));
                }

                if (allMatchingIds.Count == 0)
                    return "";

                // Several deleted rows can match the same slot, so the ids are deduplicated.
                var idsSet = allMatchingIds.Distinct().ToHashSet();
                // IF_RENDIDO links an examination entry to a slot id.
                var relatedVizsgalat = db.RENDELESI_IDOK_VIZSGALAT.Where(v => idsSet.Contains(v.IF_RENDIDO)).ToList();

                if (relatedVizsgalat.Count > 0)
                    db.RENDELESI_IDOK_VIZSGALAT.RemoveRange(relatedVizsgalat);

                // This log entry is written even when no linked entries were found.
                DbLog("RENDELESI_IDOK_VIZSGALAT|", "DEL", JsonConvert.SerializeObject(relatedVizsgalat), "DeleteMatchingRendIdoRecords");

                // Linked examination entries are saved as removed before their slots are removed.
                db.SaveChanges();

                // The bookings on the slots and the slots themselves are removed by the single
                // SaveChanges below. FI_RENDIDO is cast because it is nullable.
                db.ELOJEGYZETTEK.RemoveRange(db.ELOJEGYZETTEK.Where(e => idsSet.Contains((decimal)e.FI_RENDIDO)).ToList());
                var rendIdok = db.RENDELESI_IDOK.Where(r => idsSet.Contains(r.ID_RENDIDO)).ToList();

                db.RENDELESI_IDOK.RemoveRange(rendIdok);

                DbLog("RENDELESI_IDOK|", "DEL", JsonConvert.SerializeObject(rendIdok), "DeleteMatchingRendIdoRecords");

                db.SaveChanges();

                return "";
            }
            catch (DbUpdateException ex)
            {
                // If the first SaveChanges already ran, the removed examination entries stay
                // removed even though this path reports failure.
                LogTableInsert("DeleteMatchingRendIdoRecords", "delete", ex.InnerException?.Message ?? ex.Message, GetKezelo());
                return Cc("Nem sikerült a törlés.");
            }
            catch (Exception ex)
            {
                LogTableInsert("DeleteMatchingRendIdoRecords", "delete", ex.InnerException?.Message ?? ex.Message, GetKezelo());
                return Cc("Nem sikerült a törlés.");
            }
        }

        /// <summary>
        /// The query runs synchronously with ToList, so the returned task is already complete.
        /// </summary>
        public async Task<List<RendIdoMegtekintRec>> RendelesiIdokViewList(decimal Id_Egyseg, DateTime SelectedDay)
        {
            // Only the date of SelectedDay is used. Any time of day it carries is dropped.
            var date1 = new DateTime(SelectedDay.Year, SelectedDay.Month, SelectedDay.Day, 0, 0, 0);
            // The week runs from midnight of SelectedDay for seven days, and the end is excluded.
            var date2 = new DateTime(SelectedDay.Year, SelectedDay.Month, SelectedDay.Day, 0, 0, 0).AddDays(7);

            // Rows are ordered by start time. NET equal to "I" becomes true, and any other value,
            // including null, becomes false.
            var query = (from a in db.RENDELESI_IDOK
                         where a.FI_EGYSEG == Id_Egyseg && a.KEZD >= date1 && a.KEZD < date2
                         orderby a.KEZD
                         select new RendIdoMegtekintRec(a.KEZD, a.VEGE, a.FI_ELOMOD, a.BETEG, a.NET == "I")).ToList();

            return query;
        }

        /// <summary>
        /// Returns every examination type from all units, in no set order.
        /// </summary>
        public List<VegezhetoVizsgRec> GetVegezhetoVizsgalatok()
        {
            var records = (from s in db.ELVEGEZHETO_VIZSGALAT_TIPUSOK
                           select new VegezhetoVizsgRec(s.ID_V_TIPUS, s.MEGNEV, s.PERC, s.FI_EGYSEG)).ToList();

            return records;
        }

        /// <summary>
        /// Keeps only types whose PERC equals min exactly.
        /// </summary>
        public List<VegezhetoVizsgRec> GetVegezhetoVizsgalatokByMin(decimal min)
        {
            var records = (from s in db.ELVEGEZHETO_VIZSGALAT_TIPUSOK
                           where s.PERC == min
                           select new VegezhetoVizsgRec(s.ID_V_TIPUS, s.MEGNEV, s.PERC, s.FI_EGYSEG)).ToList();

            return records;
        }
    }
}
