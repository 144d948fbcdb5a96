/*
 * Manages laboratory test groups for an admin service: it computes a week-start date, offers a
 * fixed dropdown list, reads the groups of one unit and builds the edit model for a group. It also
 * saves a group together with its member tests. Save runs in a fixed order. The group row is saved
 * first, then members not in the submitted ids are removed, then missing members are added. Each
 * step saves on its own and appends error text instead of stopping. The read methods log any
 * exception and return null.
 */
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.EntityFrameworkCore;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Newtonsoft.Json;

namespace Elojegyzes
{
    public partial class AdminService
    {
        /// <summary>
        /// Moves start back to the Monday of its week, keeping the time of day. Sunday is the
        /// exception and moves forward one day. For example, a Wednesday (3) gets AddDays(1 - 3) =
        /// -2, giving Monday, while a Sunday (0) gets +1, giving the following Monday.
        /// </summary>
        public DateTime GetElsoNap(DateTime start)
        {
            var result = start;

            switch (start.DayOfWeek)
            {
                case DayOfWeek.Sunday:
                    result = result.AddDays(1);
                    break;
                default:
                    result = result.AddDays(1 - (int)start.DayOfWeek);
                    break;
            }

            return result;
        }

        public List<SelectListItem> DD_VizskerTipus()
        {
            List<SelectListItem> Vizsk_T =
            [
                new SelectListItem { Value = "N", Text = N("normal") },
                new SelectListItem { Value = "I", Text = N("Sürgős") },
                new SelectListItem { Value = "E", Text = N("Eltett") }
            ];

            return Vizsk_T;
        }

        /// <summary>
        /// On failure this returns null rather than an empty list, so callers must check for null.
        /// </summary>
        public List<LabCsopRec> LabCsoportList(decimal Id_Egyseg)
        {
            try
            {
                return db.TEST_CSOPORT
                    .Where(l => l.FI_EGYSEG == Id_Egyseg)
                    .Select(l => new LabCsopRec(l.ID_CSOPORT, l.MEGNEV, l.FI_EGYSEG, l.ELEVUL))
                    .ToList();
            }
            catch (DbUpdateException ex)
            {
                LogTableInsert("LabCsoportList", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            }
            catch (Exception ex)
            {
                LogTableInsert("LabCsoportList", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// Lists every active, flagged, individual test with no unit filter. Each test is marked
        /// with whether it already belongs to the given group.
        /// </summary>
        public LabCsopEditClass LabCsopTest0Recs(decimal? Id_Csoport)
        {
            try
            {
                LabCsopEditClass LCE = new();

                if (Id_Csoport != null)
                {
                    // The membership flag comes from a per-row subquery on TEST_TAGOK for this
                    // group.
                    LCE.labCsopTest0List = db.TEST0
                        .Where(t => t.AKTIV == "I" && t.JELZES == "I" && t.EGYEDI == "I")
                        .Select(t => new LabCsopTest0Rec(t.TESTID, t.MEGNEVEZES, t.ROVNEV, t.JELZES, t.VSOR, t.FI_EGYSEG, t.AKTIV, t.EGYEDI, t.SURGOS, db.TEST_TAGOK.Any(w => w.IF_TESTID == t.TESTID && w.IF_CSOPORT == Id_Csoport)))
                        .AsNoTracking()
                        .ToList();

                    // If no group has this id, the name is null.
                    LCE.LabCsopMegnev = db.TEST_CSOPORT
                        .Where(w => w.ID_CSOPORT == Id_Csoport)
                        .Select(s => s.MEGNEV)
                        .FirstOrDefault();
                }
                else
                {
                    // With no group, every test is marked as not a member and the name is empty.
                    LCE.labCsopTest0List = db.TEST0
                        .Where(t => t.AKTIV == "I" && t.JELZES == "I" && t.EGYEDI == "I")
                        .Select(t => new LabCsopTest0Rec(t.TESTID, t.MEGNEVEZES, t.ROVNEV, t.JELZES, t.VSOR, t.FI_EGYSEG, t.AKTIV, t.EGYEDI, t.SURGOS, false))
                        .AsNoTracking()
                        .ToList();

                    LCE.LabCsopMegnev = "";
                }

                return LCE;
            }
            catch (DbUpdateException ex)
            {
                LogTableInsert("LabCsopTest0Recs", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            }
            catch (Exception ex)
            {
                LogTableInsert("LabCsopTest0Recs", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// Returns an empty string when every step succeeds; otherwise it returns the concatenated
        /// error texts. A null or zero Id_Csop creates a new group.
        /// </summary>
        public string LabCsopSave
            (decimal? Id_Csop, decimal Id_Egyseg, int[] ids, string CsopNev, decimal Kezelo)
        {
            string lstrError = "";

            TEST_CSOPORT tcsop = new();

            if (Id_Csop != null && Id_Csop != 0)
            {
                // The lookup also requires the group to belong to Id_Egyseg.
                tcsop = db.TEST_CSOPORT
                    .Where(w => w.ID_CSOPORT == Id_Csop && w.FI_EGYSEG == Id_Egyseg)
                    .FirstOrDefault();

                tcsop.MEGNEV = CsopNev;
            }
            else
            {
                tcsop.MEGNEV = CsopNev;
                tcsop.FI_EGYSEG = Id_Egyseg;
                db.TEST_CSOPORT.Add(tcsop);
            }

            try
            {              
                DbLog($"TEST_CSOPORT|{Id_Csop}", "SAVE", JsonConvert.SerializeObject(tcsop), nameof(LabCsopSave));

                // The group is saved before the member steps, because those steps filter and link
                // by tcsop.ID_CSOPORT.
                db.SaveChanges();
            }
            catch (DbUpdateException ex)
            {
                LogTableInsert("SaveLabCsop_TEST_CSOPORT", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, Kezelo);
                lstrError += Cc("Nem sikerült a mentés!");
            }

            // The ids are cast to nullable decimals so that Contains can be compared with
            // IF_TESTID in the query. An empty ids array removes every member of the group.
            var idsDec = ids.Select(i => (decimal?)i).ToList();
            {
                var t_tagok = db.TEST_TAGOK
                    .Where(w => w.IF_CSOPORT == tcsop.ID_CSOPORT && !idsDec.Contains(w.IF_TESTID));

                db.TEST_TAGOK.RemoveRange(t_tagok);

                try
                {
                    DbLog($"TEST_CSOPORT|{Id_Csop}", "DEL", JsonConvert.SerializeObject(t_tagok), nameof(LabCsopSave));

                    // Removals are saved even if the group save failed; each failure only adds to
                    // the error text.
                    db.SaveChanges();
                }
                catch (DbUpdateException ex)
                {
                    LogTableInsert("SaveLabCsop_TEST_TAGOK", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, Kezelo);
                    lstrError += Cc("Nem sikerült a mentés!");
                }
            }

            foreach (var item in ids)
            {
                // Members are only added here. Tests missing from ids were removed above.
                if (!db.TEST_TAGOK.Any(w => w.IF_TESTID == item && w.IF_CSOPORT == tcsop.ID_CSOPORT))
                {
                    TEST_TAGOK ttag = new();

                    ttag.IF_TESTID = (decimal)item;
                    ttag.IF_CSOPORT = tcsop.ID_CSOPORT;
                    db.TEST_TAGOK.Add(ttag);                
                
                    try
                    {                      
                        DbLog($"TEST_TAGOK|{Id_Csop}", "SAVE", JsonConvert.SerializeObject(ttag), nameof(LabCsopSave));

                        // Saving after each added member means one failed insert does not stop the
                        // remaining ids from being tried.
                        db.SaveChanges();
                    }
                    catch (DbUpdateException ex)
                    {
                        LogTableInsert("SaveLabCsop_TEST_TAGOK", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, Kezelo);
                        lstrError += Cc("Nem sikerült a mentés!");
                    }
                }
            }

            return lstrError;
        }
    }
}
