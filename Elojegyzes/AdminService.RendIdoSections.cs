/*
 * Builds, replaces and lists the appointment slots (RENDELESI_IDOK rows) of a unit through the db
 * context. Date helpers find the weekday a series starts on. GenerateSectionsForSingleDay cuts a
 * daily time window into slots for a number of consecutive weeks, saving each slot as it goes.
 * ChangeRendIdoSection deletes a group of slots together with their bookings (ELOJEGYZETTEK) and
 * then passes the new settings to GenerateNewRendIdoSections. Each change is written to DbLog
 * before SaveChanges, and most failures are recorded with LogTableInsert and answered with a
 * message string, while an empty string means success.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using LinqToDB;
using LinqToDB.Data;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Elojegyzes
{
    public partial class AdminService
    {
        /// <summary>
        /// Returns the first date, on or after the date part of startingDate, that falls on
        /// targetDay. For example, starting on a Wednesday with Monday as target gives (1 - 3 + 7)
        /// % 7 = 5, which is the Monday five days later.
        /// </summary>
        private DateTime GetNextOccurrenceOfDay(decimal Fi_Egyseg, DateTime startingDate, DayOfWeek targetDay)
        {
            DateTime monday = startingDate.Date;

            int daysUntilTarget = ((int)targetDay - (int)monday.DayOfWeek + 7) % 7;
            DateTime targetDate = monday.AddDays(daysUntilTarget == 0 ? 7 : daysUntilTarget);
            // A zero offset already means the weekdays match, so the start date comes back
            // unchanged. In that case the seven-day step picked above is never returned and the
            // cleanup below is skipped.
            if (daysUntilTarget == 0 && targetDay == monday.DayOfWeek)
            {
                return monday;
            }
            // Existing slots of this unit lying wholly inside the target day are deleted, with their
            // bookings, only when there is more than one of them. The deleted rows are logged
            // before SaveChanges.
            if (db.RENDELESI_IDOK.Where(w => w.FI_EGYSEG == Fi_Egyseg && w.KEZD >= targetDate && w.VEGE <= targetDate.AddDays(1)).Count() > 1)
            {
                List<RENDELESI_IDOK> recordsToRemove = db.RENDELESI_IDOK.Where(w => w.FI_EGYSEG == Fi_Egyseg && w.KEZD >= targetDate && w.VEGE <= targetDate.AddDays(1)).ToList();
                var idsToDelete = recordsToRemove.Select(r => r.ID_RENDIDO).ToHashSet();
                // Bookings that point at these slots through FI_RENDIDO are queued for removal and
                // saved together with the slots.
                db.ELOJEGYZETTEK.RemoveRange(db.ELOJEGYZETTEK.Where(e => idsToDelete.Contains((decimal)e.FI_RENDIDO)).ToList());
                db.RENDELESI_IDOK.RemoveRange(recordsToRemove);
                try
                {
                    DbLog(nameof(RENDELESI_IDOK) + "|" + Fi_Egyseg, "DEL", JsonConvert.SerializeObject(recordsToRemove), "GetNextOccurrenceOfDay");
                    db.SaveChanges();
                }
                catch (Exception)
                {
                    // Errors here go to the caller unchanged, unlike the other methods, which log
                    // them and return a message.
                    throw;
                }
            }

            return targetDate;
        }
        /// <summary>
        /// Uses the same offset as GetNextOccurrenceOfDay but never touches stored slots. It
        /// returns the start date if that date is already targetDay, otherwise the next such day
        /// within six days.
        /// </summary>
        private DateTime GetNextOccurrenceOfDayWORemove(decimal Fi_Egyseg, DateTime startingDate, DayOfWeek targetDay)
        {
            DateTime monday = startingDate.Date;

            int daysUntilTarget = ((int)targetDay - (int)monday.DayOfWeek + 7) % 7;

            if (daysUntilTarget == 0)
            {
                return monday;
            }

            DateTime targetDate = monday.AddDays(daysUntilTarget);
            return targetDate;
        }


        /// <summary>
        /// Generates slots on dayDate and on the same weekday in each of the following hetekSzama -
        /// 1 weeks. KezdIdo and VegeIdo are read as hours and minutes split on ':', so "08:30" adds
        /// 8 h 30 min to the day. Returns an empty string when done, and also when hetekSzama is
        /// zero or less. Returns the rIdoUtkozes text on an overlap, or a save-failure message.
        /// </summary>
        private string GenerateSectionsForSingleDay(decimal Id_Egyseg, int hetekSzama, int Osztas, decimal BetegSzam,
    string Fi_Elomod, string KezdIdo, string VegeIdo, string Net, DateTime dayDate,int osztasSzec)
        {
            for (int week = 0; week < hetekSzama; week++)
            {

                // Calculate the specific date for this week's occurrence of the target day
                DateTime currentWeekDate = dayDate.AddDays(7 * week);

                // Parse times
                DateTime Kezd = currentWeekDate.AddHours(int.Parse(KezdIdo.Split(':')[0])).AddMinutes(int.Parse(KezdIdo.Split(':')[1]));
  

                DateTime Vege = currentWeekDate.AddHours(int.Parse(VegeIdo.Split(':')[0])).AddMinutes(int.Parse(VegeIdo.Split(':')[1]));
                // The week is refused when any existing slot of that day overlaps
                // Kezd..Vege. Slots from earlier weeks stay saved.
                if (db.RENDELESI_IDOK.Where(r => r.FI_EGYSEG == Id_Egyseg && r.KEZD >= currentWeekDate && r.KEZD <= currentWeekDate.AddDays(1) && r.KEZD < Vege && r.VEGE > Kezd).Count() > 0)
                {
                    return N("rIdoUtkozes");
                }

                // Generate time slots for this specific week
                DateTime currentSlot = Kezd;
                // Slot length comes from osztasSzec seconds, while the step to the next start
                // comes from Osztas minutes. With 08:00-09:00, Osztas 20 and osztasSzec 1200 this
                // yields 08:00-08:20, 08:20-08:40 and 08:40-09:00. The next end would be 09:20,
                // which passes Vege and ends the loop. A window shorter than one slot yields no
                // rows.
                DateTime nextSlot = currentSlot.AddSeconds(osztasSzec);

                while (nextSlot <= Vege)
                {
                    RENDELESI_IDOK rendidok = new RENDELESI_IDOK();
                    rendidok.FI_EGYSEG = Id_Egyseg;
                    rendidok.FI_ELOMOD = Fi_Elomod;
                    rendidok.BETEG = BetegSzam;
                    rendidok.VEGE = nextSlot;
                    rendidok.NET = Net;
                    rendidok.KEZD = currentSlot;
                    rendidok.OSZTAS = Osztas;
                    // KIIRAS holds the slot start as 24-hour HH:mm text.
                    rendidok.KIIRAS = currentSlot.ToString("HH:mm");

                    try
                    {
                        db.RENDELESI_IDOK.Add(rendidok);

                        DbLog(nameof(RENDELESI_IDOK) + "|" + Id_Egyseg, "SAVE", JsonConvert.SerializeObject(rendidok), "GenerateSectionsForSingleDay");
                        // Each slot is saved on its own, so a failure leaves the slots saved
                        // before it in place.
                        db.SaveChanges();

                    }
                    catch (DbUpdateException ex)
                    {
                        LogTableInsert(nameof(GenerateSectionsForSingleDay), "select", (ex.InnerException?.Message ?? ex.Message), GetKezelo());

                        return Cc("Nem sikerült a mentés.");
                    }
                    catch (Exception ex)
                    {

                        LogTableInsert(nameof(GenerateSectionsForSingleDay), "select", (ex.InnerException?.Message ?? ex.Message), GetKezelo());
                        return Cc("Nem sikerült a mentés.");

                    }


                    currentSlot = currentSlot.AddMinutes(Osztas);
                    nextSlot = currentSlot.AddSeconds(osztasSzec);
                }
            }

            return "";
        }

        /// <summary>
        /// Replaces the slots of one group. Every slot of the unit lying wholly between the two
        /// GroupInterVal dates, both read with DateTime.Parse, is deleted with its bookings, and
        /// new slots are then made from the given settings. Returns a save-failure message if
        /// either delete fails, otherwise whatever GenerateNewRendIdoSections returns.
        /// </summary>
        public string ChangeRendIdoSection(decimal Id_Egyseg, int Osztas, decimal BetegSzam,
    string Fi_Elomod, string KezdIdo, string VegeIdo, string Net, string Day, string[] selectedDaysOfWeek, string[] GroupInterVal)
        {

            DateTime intervalStart = DateTime.Parse(GroupInterVal[0]);
            DateTime intervalEnd = DateTime.Parse(GroupInterVal[1]);
            DateTime intervalDay = DateTime.Parse(Day);


            List<RENDELESI_IDOK> recordsToRemove = db.RENDELESI_IDOK.Where(w => w.FI_EGYSEG == Id_Egyseg && w.KEZD >= intervalStart && w.VEGE <= intervalEnd).ToList();
            var existingIds = recordsToRemove.Select(e => e.ID_RENDIDO).ToHashSet();

          var Elsz = db.ELOJEGYZETTEK.Where(e =>  e.FI_RENDIDO != null && existingIds.Contains((decimal)e.FI_RENDIDO)).ToList();

            // Bookings are removed in a save of their own before the slots are touched; when there
            // are no bookings, this step is skipped.
            if (Elsz != null && Elsz.Count != 0)
            {
                db.ELOJEGYZETTEK.RemoveRange(Elsz);
                try
                {
                    DbLog(nameof(ELOJEGYZETTEK) + "|" + Id_Egyseg, "DEL", JsonConvert.SerializeObject(Elsz), "ChangeRendIdoSection1-ELOJEGYZETTEK");

                    db.SaveChanges();

                }
                catch (DbUpdateException ex)
                {
                    LogTableInsert(nameof(ChangeRendIdoSection) + "1", "select", (ex.InnerException?.Message ?? ex.Message), GetKezelo());

                    return Cc("Nem sikerült a mentés.");
                }
                catch (Exception ex)
                {

                    LogTableInsert(nameof(ChangeRendIdoSection) + "1", "select", (ex.InnerException?.Message ?? ex.Message), GetKezelo());
                    return Cc("Nem sikerült a mentés.");

                }

            }

            bool removed = false;
            string ret = "";
            // This also runs when no slot lies in the interval: an empty removal still saves and
            // sets removed.
            db.RENDELESI_IDOK.RemoveRange(recordsToRemove);
            try
            {

                DbLog(nameof(RENDELESI_IDOK) + "|" + Id_Egyseg, "DEL", JsonConvert.SerializeObject(recordsToRemove), nameof(ChangeRendIdoSection) + "1-RENDELESI_IDOK" );
                db.SaveChanges();
                removed = true;

            }
            catch (DbUpdateException ex)
            {
                LogTableInsert(nameof(ChangeRendIdoSection), "select", (ex.InnerException?.Message ?? ex.Message), GetKezelo());

                return Cc("Nem sikerült a mentés.");
            }
            catch (Exception ex)
            {

                LogTableInsert(nameof(ChangeRendIdoSection), "select", (ex.InnerException?.Message ?? ex.Message), GetKezelo());
                return Cc("Nem sikerült a mentés.");

            }
            finally
            {
                // Generate new sections
                string dayOfWeek = intervalDay.DayOfWeek.ToString();
                string[] singleDayArray = new string[] { dayOfWeek };
                // The finally block also runs after a catch has returned, so removed guards the
                // regeneration and is only true once the slot deletion has been saved. A week
                // count of 1 is passed.
                if (removed)
                    ret = GenerateNewRendIdoSections(Id_Egyseg, 1, Osztas, BetegSzam, Fi_Elomod, KezdIdo, VegeIdo, Net, Day, selectedDaysOfWeek);
            }



            return ret;
        }

        /// <summary>
        /// Lists the unit's slots that start at or after Kezd and before Vege, filtered in the
        /// database query. Each row is projected to a RendIdoListRec holding the id, start, end,
        /// FI_ELOMOD and NET.
        /// </summary>
        public List<RendIdoListRec> RendIdoCsopSzerk(decimal Id_Egyseg, DateTime? Kezd, DateTime? Vege)
        {

            return db.RENDELESI_IDOK.Where(w => w.FI_EGYSEG == Id_Egyseg && w.KEZD >= Kezd && w.KEZD < Vege).Select(s =>
            new RendIdoListRec(
                s.ID_RENDIDO,
                s.KEZD,
                s.VEGE,
                s.FI_ELOMOD,
                s.NET)).ToList();

        }

    }
}
