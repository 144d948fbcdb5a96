/*
 * Builds a month calendar for the admin pages as a list of day cells, each carrying a CSS style
 * string, and supplies dropdown option lists and merged consultation-time ranges. GetCalendarViews
 * loads one worker's Rendelesi_Nap slots for the whole grid in a single query. It then hands that
 * list to FoglalasSzine for each day that has a matching record. GetHungarianDayOfWeek numbers
 * days Monday=1 to Sunday=7, which both aligns the grid to Monday and labels each cell. The DD_
 * methods turn fixed values or table rows into SelectListItem lists, and RendelesiIdokNaptar
 * merges a unit's time ranges that adjoin and share the same interval.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using static Elojegyzes.Models.Model;


namespace Elojegyzes
{
    public partial class AdminService
    {
        /// <summary>
        /// Returns whole weeks of cells, Monday to Sunday, covering the month of kezd. A day is
        /// coloured by booking share only when some record in l has an id_nap equal to that day
        /// formatted as "yyyy.MM.dd"; tipus, hova and dolgozoId are passed into every cell
        /// unchanged.
        /// </summary>
        public List<CalendarView> GetCalendarViews(DateTime kezd, List<AktivRendidoRec> l, string tipus, decimal dolgozoId, string hova)
        {
            int ev = kezd.Year;
            int honap = kezd.Month;
            int utolsoNap = DateTime.DaysInMonth(ev, honap);
            DateTime elsoNap = new DateTime(ev, honap, 1);
            DateTime utolsoNapIdőponttal = new DateTime(ev, honap, utolsoNap);
            // Moving the month's last day to 23:59 keeps every time on that day inside the month
            // when cells are compared with it.
            utolsoNapIdőponttal = DateTime.Parse(utolsoNapIdőponttal.ToString("yyyy.MM.dd") + " 23:59");

            int hungarianDay = GetHungarianDayOfWeek(elsoNap);
            int LepesBal = hungarianDay - 1;
            // Steps back to the Monday on or before the 1st; for example, if the 1st is a Sunday,
            // hungarianDay is 7, LepesBal is 6 and the grid starts six days earlier.
            DateTime lepes = elsoNap.AddDays(LepesBal * -1);
            // Rounds the leading days plus the month's days up to a multiple of 7; a 31-day month
            // starting on Wednesday gives LepesBal 2, (2+31+6)/7 = 5 weeks, 35 cells.
            int cellaSzam = ((LepesBal + utolsoNap + 6) / 7) * 7;

            // Slots for the whole cellaSzam-day window are fetched once, and each day is then filtered in
            // memory. The upper bound of lepes plus cellaSzam days is inclusive.
            List<Rendelesi_Nap> ll = db.Rendelesi_Nap.Where(t => t.Kezd >= lepes && t.Kezd <= lepes.AddDays(cellaSzam) && t.DolgozoId == dolgozoId).Select(t => new Rendelesi_Nap() { Id = t.Id, Kezd = t.Kezd, Vege = t.Vege, Foglalt = t.Foglalt, Szabad = t.Szabad, DolgozoId = t.DolgozoId, Nap = t.Nap, Idopont = t.Idopont, StartDatum = t.StartDatum, StopDatum = t.StopDatum, FI_KEZELOSZOBA = t.FI_KEZELOSZOBA, EgysegId = t.EgysegId }).ToList();


            List<CalendarView> lc = new List<CalendarView>();

            string cella;
            // The grid has as many whole Monday-based weeks as needed to show every day of the month.
            for (int i = 1; i <= cellaSzam; i++)
            {
                // Each cell's style is rebuilt from this base, then the checks below append to it.
                cella = "border: 1px solid black;border-radius: 20px;";



                // Leading days from the previous month get faded text; the next check does the
                // same for trailing days after the month ends.
                if (lepes < elsoNap)
                {
                    cella += "color:rgb(0,0,0,.2);";
                }


                if (lepes > utolsoNapIdőponttal)
                {
                    cella += "color:rgb(0,0,0,.2);";
                }


                // Days with no matching record in l stay plain white, and FoglalasSzine is only
                // called for days that have one.
                if (l.Count(m => m.id_nap == lepes.ToString("yyyy.MM.dd")) == 0)
                {
                    cella += "background:rgb(255,255,255);";
                }

                else
                {
                    cella += FoglalasSzine(dolgozoId, lepes, ll);
                }


                // The weekday is stored as its 1–7 number in text form, and the month bounds
                // travel with every cell.
                lc.Add(new CalendarView(lepes.Day, lepes, GetHungarianDayOfWeek(lepes).ToString(), cella, elsoNap, utolsoNapIdőponttal, tipus, dolgozoId, hova));

                // lepes is both the loop's date cursor and the date recorded for the current cell,
                // so it advances only after the cell is added.
                lepes = lepes.AddDays(1);
            }

            return lc;

        }


        /// <summary>
        /// Colours one day by the share of orvosId's slots in ll that start between 00:00 and 23:59
        /// of that day and whose Szabad is not 1. The result is a vertical gradient, green above
        /// and red below. For example, 3 such slots out of 12 give szam 25 and szam2 75, so the
        /// cell is green from 0% to 75% and red from 75% to 100%.
        /// </summary>
        public string FoglalasSzine(decimal orvosId, DateTime lepes, List<Rendelesi_Nap> ll)
        {
            DateTime Kezd = DateTime.Parse(lepes.ToString("yyyy.MM.dd") + " 00:00");
            DateTime Vege = DateTime.Parse(lepes.ToString("yyyy.MM.dd") + " 23:59");

            decimal tele = ll.Where(r => r.Kezd >= Kezd && r.Kezd <= Vege && r.DolgozoId == orvosId && (r.Szabad != 1)).Count();
            decimal ossz = ll.Where(r => r.Kezd >= Kezd && r.Kezd <= Vege && r.DolgozoId == orvosId).Count();
            decimal szam = (tele / ossz);
            szam = szam * 100;
            decimal szam2 = (100 - szam);
            string foglalt = "rgb(255,0,0,.3)";
            string szabad = "rgb(0,255,0,.3)";
            // Both colours meet at the same position, so the gradient shows a hard edge between
            // them rather than a fade.
            return "background: linear-gradient(to bottom," + szabad + " 0%," + szabad + " " + szam2.ToString("##0.00") + "%," + foglalt + " " + szam2.ToString("##0.00") + "%," + foglalt + " 100%);";


        }


        /// <summary>
        /// Gives a green background when ll holds any slot for egysegId starting on that day and
        /// grey otherwise; booked and free slots are not told apart.
        /// </summary>
        public string FoglalasSzineEgyseg(decimal egysegId, DateTime lepes, List<Rendelesi_Nap> ll)
        {
            DateTime Kezd = DateTime.Parse(lepes.ToString("yyyy.MM.dd") + " 00:00");
            DateTime Vege = DateTime.Parse(lepes.ToString("yyyy.MM.dd") + " 23:59");

            decimal ossz = ll.Where(r => r.Kezd >= Kezd && r.Kezd <= Vege && r.EgysegId == (decimal?)(egysegId)).Count();

            if (ossz > 0)
            { return "background: rgb(0,255,0,.3)" ; }
            return "background: rgb(0,0,0,.3)";

        }


        /// <summary>
        /// DayOfWeek runs Sunday=0 to Saturday=6, so only Sunday needs remapping, to 7, giving
        /// Monday=1 through Sunday=7.
        /// </summary>
        public int GetHungarianDayOfWeek(DateTime date)
        {
            int hungarianDayOfWeek = (int)date.DayOfWeek;

            if (hungarianDayOfWeek == 0)
            {
                return 7;
            }
            else
            {
                return hungarianDayOfWeek;
            }
        }


        /// <summary>
        /// Fixed three-item list; the Value codes are single letters.
        /// </summary>
        public List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> DD_HistMintaDD()
        {
            List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> lds = new List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem>();
            lds.Add(new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem() { Value = "F", Text = "Fekvő kórlap" });
            lds.Add(new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem() { Value = "J", Text = "Járó" });
            lds.Add(new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem() { Value = "A", Text = "Ápolás" });

            return lds;
        }

        /// <summary>
        /// One option per _HISTMINTA row, valued by ID_HISTMINTA, with the type and name joined by
        /// " - " as the text.
        /// </summary>
        public List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> DD_FiHistMinta()
        {
            List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> lds = new List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem>();
            List<DD_HistMintaRec> l = db._HISTMINTA.Select(h => new DD_HistMintaRec(h.ID_HISTMINTA, h.MINTATIPUS, h.MINTANEV)).ToList();
            for (int i = 0; i < l.Count; i++)
            {
                lds.Add(new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem() { Value = l[i].ID_HISTMINTA.ToString(), Text = l[i].MINTATIPUS + " - " + l[i].MINTANEV });
            }
            return lds;
        }


        /// <summary>
        /// Fixed two-item list whose texts pass through N before display, as in the other fixed
        /// lists below.
        /// </summary>
        public List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> DD_FormatumDD()
        {
            List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> lds = new List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem>();
            lds.Add(new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem() { Value = "N", Text = N("normal") });
            lds.Add(new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem() { Value = "W", Text = N("Word") });


            return lds;
        }

        public List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> DD_LeletVaroDD()
        {
            List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> lds = new List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem>();

            lds.Add(new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem() { Value = "I", Text = N("Diagn lelet") });
            lds.Add(new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem() { Value = "N", Text = N("Semmi") });




            return lds;
        }


        /// <summary>
        /// One option per APOLASI_KATEGORIA row, with id_kat as value and megnev as text, in the
        /// order the query returns them.
        /// </summary>
        public List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> DD_ApolasiKategoria()
        {
            List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> lds = new List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem>();
            List<DD_ApolasiKatRec> l = db.APOLASI_KATEGORIA.Select(a => new DD_ApolasiKatRec(a.ID_KAT, a.MEGNEV)).ToList();
            for (int i = 0; i < l.Count; i++)
            {
                lds.Add(new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem() { Value = l[i].id_kat, Text = l[i].megnev });
            }
            return lds;
        }


        /// <summary>
        /// Fixed five-item list keyed by single-letter codes.
        /// </summary>
        public List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> DD_SulyszamTip()
        {
            List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> lds = new List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem>();
            lds.Add(new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem() { Value = "S", Text = N("Súlyszám") });
            lds.Add(new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem() { Value = "K", Text = N("Krónikus áp. díj") });
            lds.Add(new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem() { Value = "H", Text = N("Hosszú áp. díj") });
            lds.Add(new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem() { Value = "I", Text = N("Intenzív hosszú áp. díj") });
            lds.Add(new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem() { Value = "N", Text = N("Járó Németpont díj.") });
            return lds;
        }

        /// <summary>
        /// Only rows whose ARCHIV is "N" are listed, sorted by NEV, and NEV serves as both value
        /// and text.
        /// </summary>
        public List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> DD_KozterJelleg()
        {
            List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> lds = new List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem>();
            List<DD_KozterekJellegRec> l = db.KOZTEREK_JELLEGE.Where(k => k.ARCHIV == "N").OrderBy(k => k.NEV).Select(k => new DD_KozterekJellegRec(k.NEV, k.ARCHIV)).ToList();
            for (int i = 0; i < l.Count; i++)
            {
                lds.Add(new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem() { Value = l[i].NEV, Text = l[i].NEV });
            }
            return lds;
        }


        /// <summary>
        /// One option per _JELCSOP row, valued by ID_JELCSOP.
        /// </summary>
        public List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> DD_BetegJellCsop()
        {
            List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> lds = new List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem>();
            List<DD_BetegJellCsopRec> l = db._JELCSOP.Select(j => new DD_BetegJellCsopRec(j.ID_JELCSOP, j.JELCSOPNEV)).ToList();
            for (int i = 0; i < l.Count; i++)
            {
                lds.Add(new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem() { Value = l[i].ID_JELCSOP.ToString(), Text = l[i].JELCSOPNEV });
            }
            return lds;
        }


        /// <summary>
        /// The option text is MEGNEVEZES with surrounding whitespace trimmed.
        /// </summary>
        public List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> DD_ElojegyzTip()
        {
            List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> lm = new List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem>();
            List<DD_ElomodRec> lmm = db.ELO_MOD_EGYEDI.Select(s => new DD_ElomodRec(s.ID_ELOMOD, s.MEGNEVEZES)).ToList();
            for (int i = 0; i < lmm.Count; i++)
            {
                lm.Add(new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem() { Value = lmm[i].ID_ELOMOD.ToString(), Text = lmm[i].MEGNEVEZES.Trim() });
            }
            return lm;
        }


        /// <summary>
        /// Loads the unit's RENDELESI_IDOK ranges lying strictly between Kezd and Vege, sorted by
        /// start. Ranges starting exactly at Kezd or ending exactly at Vege are excluded. It then
        /// folds runs of rows into groups. A row joins the current group only when IsConsecutive
        /// accepts the previous row's end and its start, and GetIntervalMinutes gives it the same
        /// value as the group.
        /// </summary>
        public List<GroupedInterval> RendelesiIdokNaptar(decimal Id_Egyseg, DateTime Kezd, DateTime Vege)
        {
            // a.) lekérdezzük a *raw* tartományokat
            var rows = db.RENDELESI_IDOK
                .Where(r =>
                    r.FI_EGYSEG == (decimal?)Id_Egyseg &&
                    r.KEZD > Kezd &&
                    r.VEGE < Vege
                )
                .OrderBy(r => r.KEZD)
                .Select(r => new DateTimeInterval(r.KEZD, r.VEGE, "", 0))
                .ToList();

            // c.) összevonás
            var result = new List<GroupedInterval>();
            // No rows yields an empty list rather than a single empty group.
            if (rows == null || rows.Count == 0) return result;

            // The first row seeds the open group, which is why the loop starts at index 1.
            DateTime csoportKezd = rows[0].StartDate;
            DateTime csoportVege = rows[0].EndDate;
            int intervallum = GetIntervalMinutes(rows[0]);

            for (int i = 1; i < rows.Count; i++)
            {
                int kovIntervallum = GetIntervalMinutes(rows[i]);
                // Adjacency is checked against the previous row, not the group's start.
                bool folytonos = IsConsecutive(rows[i - 1].EndDate, rows[i].StartDate);
                bool azonosIntervallum = (kovIntervallum == intervallum);

                if (folytonos && azonosIntervallum)
                {
                    // b.) csak ha folytonos és egyformák → összevon
                    csoportVege = rows[i].EndDate;
                }
                else
                {
                    // A break closes the open group with its interval and opens a new one from row
                    // i. For example, rows A and B that adjoin with equal intervals, followed by C
                    // with a different interval, give two groups: A's start to B's end, then C
                    // alone.
                    result.Add(new GroupedInterval
                    {
                        StartDate = csoportKezd,
                        EndDate = csoportVege,
                        IntervalInMinutes = intervallum
                    });

                    csoportKezd = rows[i].StartDate;
                    csoportVege = rows[i].EndDate;
                    intervallum = kovIntervallum;
                }
            }

            // The last open group is never closed inside the loop, so it is added here.
            result.Add(new GroupedInterval
            {
                StartDate = csoportKezd,
                EndDate = csoportVege,
                IntervalInMinutes = intervallum
            });

            return result;
        }

    }
}
