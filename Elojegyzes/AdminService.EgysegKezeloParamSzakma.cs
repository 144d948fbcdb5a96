/*
 * Unit maintenance operations for AdminService, all working through the shared db context: listing
 * the operators linked to a unit, saving a unit's parameter rows, building a parameter dropdown,
 * and recording a unit's links to professions with audit logging. Read methods log failures
 * through LogTableInsert and return null. Save methods return an empty string on success, or the
 * text produced by Cc. EgysegEgyuttSave(int[], decimal) and EgysegKartSave first write JSON audit
 * entries through DbLog, then hand the actual saving to the EgysegEgyuttSave(decimal, int[])
 * overload.
 */
using Elojegyzes.Models;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System.Net.Mail;


namespace Elojegyzes
{
    public partial class AdminService
    {
        // Egység karbantartó kezelői tábla
        public List<EgysKarbKezeloRec> EgyKezeloList(decimal Id_Egyseg)
        {
            try
            {
                // Joins EGYSKEZEL link rows to KEZELO on the operator id, keeping only links of
                // the given unit, and returns id, login code and name for each link. Duplicate
                // link rows therefore yield duplicate records.
                return (from e in db.EGYSKEZEL
                        join k in db.KEZELO on e.IF_KEZELO equals k.ID_KEZELO
                        where e.IF_EGYSEG == Id_Egyseg
                        select new EgysKarbKezeloRec(k.ID_KEZELO, k.BELEPOKOD, k.KEZELONEV)).ToList();
            }
            catch (DbUpdateException e)
            {
                LogTableInsert("EgyKezeloList", "select", e.InnerException?.Message ?? e.Message, GetKezelo());
            }
            catch (Exception ex)
            {
                LogTableInsert("EgyKezeloList", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            }
            // Reached only after an exception has been logged, so callers get null, not an empty
            // list, on failure.
            return null;
        }

        // Egység karbantartó paraméter tábla adatok kiolvasása

        // Egység karbantartó paraméter tábla sor törlése (async)

        // Egység karbantartó paraméter tábla rekord mentése
        public string EgyParamSave(List<EgysKarbParamRec> list, decimal Id_Kezelo)
        {
            EGYSPARAM e = new EGYSPARAM();
            foreach (var attr in list)
            {
                // Rows with a null or empty If_Param are skipped without any message.
                if (attr.If_Param != null && attr.If_Param != "")
                {
                    // Uniqueness check: the row is skipped if another row of the same unit, with a
                    // different ID, already holds this parameter. For example, if unit 5 has
                    // parameter X at ID 7, saving a new row (ID 0) with X for unit 5 is silently
                    // ignored.
                    if (db.EGYSPARAM.Where(p => p.IF_EGYSEG == attr.If_Egyseg && p.IF_PARAM == attr.If_Param && p.ID != attr.Id).Select(p => p.IF_PARAM).Count() == 0)
                    {
                        // Find returns the existing tracked row, or null; the replacement new
                        // entity keeps ID 0, which is what the Add check below relies on.
                        e = db.EGYSPARAM.Find(attr.Id);
                        if (e == null) { e = new EGYSPARAM(); }

                        e.IF_EGYSEG = attr.If_Egyseg;
                        e.IF_PARAM = attr.If_Param;
                        e.Egysparam = attr.Egysparam;
                        e.FI_KEZELO = Id_Kezelo;
                        e.MODDATUM = DateTime.Now;
                        // An empty Hparam is stored as null rather than as an empty string.
                        e.hparam = attr.Hparam == "" ? null : attr.Hparam;

                        // A row returned by Find is already tracked and only needs SaveChanges;
                        // only new entities (ID 0) must be added.
                        if (e.ID == 0)
                        {
                            db.EGYSPARAM.Add(e);
                        }

                        try
                        {
                            // Logged before SaveChanges, so for a new row the serialized entity
                            // still shows ID 0.
                            DbLog("EGYSPARAM|" + attr.Id.ToString(), "SAVE", JsonConvert.SerializeObject(e), "EgyParamSave");
                            // Each row is saved on its own, so when a later row fails and the
                            // method returns early, rows saved earlier stay saved.
                            db.SaveChanges();
                        }
                        catch (DbUpdateException ex)
                        {
                            LogTableInsert("EgyParamSave", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
                            return Cc("Nem sikerült a mentés.");
                        }
                        catch (Exception exx)
                        {
                            LogTableInsert("EgyParamSave", "select", exx.InnerException?.Message ?? exx.Message, GetKezelo());
                            return Cc("Nem sikerült a mentés.");
                        }

                    }
                }
            }
            // Empty means success, including the case where every row was skipped.
            return "";
        }

        // Dropdown lista Paraméter változóból
        public List<SelectListItem> DD_EgysParam()
        {
            List<SelectListItem> items = new List<SelectListItem>();
            // Reads every parameter ordered by ID.
            var param = (from p in db._PARAMETER
                         orderby p.ID_PARAM
                         select new EgysParDDRec(p.ID_PARAM, p.PARAMNEV)).ToList();

            for (int i = 0; i < param.Count; i++)
            {
                items.Add(new SelectListItem { Value = param[i].ID_PARAM, Text = param[i].ID_PARAM + " - " + param[i].PARAMNEV });
            }
            // The placeholder is inserted at index 0 with a single space as its value, not an
            // empty string, so a form posting it sends " ".
            items.Insert(0, new SelectListItem { Value = " ", Text = "-- Üres adat --" });
            return items;
        }

        // Egység karbantartó UJ_SZAKMAPAR tábla update 
        public async Task<string> EgysegEgyuttSave(int[] Fi_Egyseg_Egyutt, decimal Fi_Egyseg)
        {
            #region Validálás
            // Only a null array is rejected; an empty array passes and produces an empty audit
            // list.
            if (Fi_Egyseg_Egyutt == null)
            {
                return Cc("Nem lett megadva együtt működő szakmai terület!");
            }
            #endregion
            #region Kimenet
            // The unit is loaded so its code, internal code and name can go into the audit
            // entries.
            var egyseg = await db.EGYSEG.FindAsync(Fi_Egyseg);
            if (egyseg == null)
                return Cc("Hibás kulcs: '{0}' (EGYSEG)", Fi_Egyseg);

            var logLista = new List<string>();

            foreach (var id in Fi_Egyseg_Egyutt)
            {
                // Anonymous after-image holding one unit/profession pair, tagged "EGYSEGEGYUTT"
                // below.
                var afterImage = new
                {
                    EGYSEG_ID = egyseg.ID_EGYSEG,
                    EGYSEGKOD = egyseg.BELSOKOD,
                    EGYSEGNEV = egyseg.EGYSEGNEV,
                    SZAKMA_ID = id
                };

                logLista.Add(Elojegyzes.Data.Extensions.JsonParseExtGeneric<object>.AddItemToList(
                    egyseg.JELENTOKOD,
                    Fi_Egyseg.ToString(),
                    "EGYSEGEGYUTT",
                    id.ToString(),
                    "SAVE",
                    afterImage));
            }
            // One DbLog call covers the whole batch, with the collected entries serialized as a
            // single JSON array.
            DbLog("EGYSEG|" + Fi_Egyseg.ToString(), "SAVE", JsonConvert.SerializeObject(logLista), "EgysegEgyuttSave");
            // The links themselves are saved by EgysegEgyuttSave(decimal, int[]); its result text
            // (empty on success) is returned as the message.
            var kimenet = await EgysegEgyuttSave(Fi_Egyseg, Fi_Egyseg_Egyutt);
            return Cc("{0}", kimenet);
            #endregion
        }

        /// <summary>
        /// Same flow as EgysegEgyuttSave(int[], decimal), except the entries are tagged
        /// "EGYSEGKART" and logged under "EgysegKartSave". Saving still goes through the
        /// EgysegEgyuttSave(decimal, int[]) overload.
        /// </summary>
        public async Task<string> EgysegKartSave(int[] Fi_Egyseg_Egyutt, decimal Fi_Egyseg)
        {
            #region Validálás
            if (Fi_Egyseg_Egyutt == null)
            {
                return Cc("Nem lett megadva együtt működő szakmai terület!");
            }
            #endregion
            #region Kimenet
            var egyseg = await db.EGYSEG.FindAsync(Fi_Egyseg);
            if (egyseg == null)
                return Cc("Hibás kulcs: '{0}' (EGYSEG)", Fi_Egyseg);

            var logLista = new List<string>();

            foreach (var id in Fi_Egyseg_Egyutt)
            {
                var afterImage = new
                {
                    EGYSEG_ID = egyseg.ID_EGYSEG,
                    EGYSEGKOD = egyseg.BELSOKOD,
                    EGYSEGNEV = egyseg.EGYSEGNEV,
                    SZAKMA_ID = id
                };

                logLista.Add(Elojegyzes.Data.Extensions.JsonParseExtGeneric<object>.AddItemToList(
                    egyseg.JELENTOKOD,
                    Fi_Egyseg.ToString(),
                    "EGYSEGKART",
                    id.ToString(),
                    "SAVE",
                    afterImage));
            }
            DbLog("EGYSEG|" + Fi_Egyseg.ToString(), "SAVE", JsonConvert.SerializeObject(logLista), "EgysegKartSave");
            var kimenet = await EgysegEgyuttSave(Fi_Egyseg, Fi_Egyseg_Egyutt);
            return Cc("{0}", kimenet);
            #endregion
        }


        // Egység karbantartó szakma lista
        public List<EgyKarbSzakmaRec> SzakmaList(decimal Id_Egyseg)
        {
            try
            {
                // Returns every profession, each with a flag that is true when UJ_SZAKMAPAR
                // already links it to the given unit. The Any sits inside the projection, so it is
                // evaluated per profession within the same query.
                return (from s in db.SZAKMA
                        select new EgyKarbSzakmaRec(
                            s.ID_SZAKMA,
                            s.MEGNEV,
                            s.SZAKMA,
                            s.JELENTO,
                            (db.UJ_SZAKMAPAR.Any(w => w.IF_EGYSEG == Id_Egyseg && w.IF_SZAKMA == s.ID_SZAKMA))
                        )).ToList();

            }
            catch (DbUpdateException e)
            {
                LogTableInsert("SzakmaList", "select", e.InnerException?.Message ?? e.Message, GetKezelo());
            }
            catch (Exception ex)
            {
                LogTableInsert("SzakmaList", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            }
            // Null after a logged failure, as in EgyKezeloList.
            return null;
        }

        // Egység karbantartó szakma tábla mentés
        public string EgysegSzakmaSave(int[] szakmaIds, decimal Fi_Egyseg)
        {
            // One entity instance is filled per id and replaced only after a successful save, so
            // the next id never modifies an already saved row.
            UJ_SZAKMAPAR r = new UJ_SZAKMAPAR();
            foreach (int id in szakmaIds)
            {
                r.IF_EGYSEG = Fi_Egyseg;
                r.IF_SZAKMA = id;
                r.MOD_SOR = "N";


                // Every id is added as a new row; existing links of the unit are neither checked
                // nor removed here.
                db.UJ_SZAKMAPAR.Add(r);
                try
                {
                    // The whole id array is logged on every iteration, so n ids produce n
                    // identical log calls.
                    DbLog("UJ_SZAKMAPAR|" + Fi_Egyseg.ToString(), "SAVE", JsonConvert.SerializeObject(szakmaIds), "EgysegSzakmaSave");

                    db.SaveChanges();
                    r = new UJ_SZAKMAPAR();
                }
                catch (DbUpdateException e)
                {
                    LogTableInsert("EgysegSzakmaSave", "select", e.InnerException?.Message ?? e.Message, GetKezelo());
                    // Ids processed before the failing one are already committed.
                    return Cc("Nem sikerült a mentés.");
                }
                catch (Exception ex)
                {
                    LogTableInsert("EgysegSzakmaSave", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
                    return Cc("Nem sikerült a mentés.");
                }
            }
            // An empty array reaches this line without any change and still returns the empty
            // success text.
            return "";
        }
    }
}
