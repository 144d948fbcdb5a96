/*
 * Reads pick-list data and stores SMS settings and procedure code records through the Db context
 * for SzotarService. The read methods turn rows into model records. When a query fails, they log
 * through As.LogTableInsert with a method name, the operation, the inner or outer exception
 * message and the operator from As.GetKezelo. They then return an empty list or null.
 * SmsSetupParams creates the SMS_ SETUP rows if none exist and loads them, keeping SMS_szoveg
 * apart as message text. SmsSetupSave takes that same shape back and writes it. Save methods
 * return an empty string on success, or a message passed through As.Cc.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Elojegyzes.Models.Lists;
using static Elojegyzes.Models.Model;
using static Elojegyzes.Models.SzotarModel;
using static Elojegyzes.Models.UserModel;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Elojegyzes
{
    public partial class SzotarService
    {

        /// <summary>
        /// Loads FE_V_JELLEG_TIP rows whose tipus is "1" as ForgalmiTipus items with the flag
        /// argument false. No ordering is applied, so the database decides the row order.
        /// </summary>
        public List<ForgalmiTipus> GetFeszTipusValaszt()
        {
            try
            {
                var TIPUSOK = Db.FE_V_JELLEG_TIP
                    .Where(t => t.tipus == "1")
                    .Select(x => new ForgalmiTipus
                    (
                        x.NEV,
                        x.KOD,
                        false
                    )).ToList();
                return TIPUSOK;
            }
            catch (DbUpdateException ex)
            {
                // Both catch blocks log and return the same way, so the caller always gets a list
                // and never an exception.
                As.LogTableInsert("GetFeszTipusValaszt", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<ForgalmiTipus>();
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetFeszTipusValaszt", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<ForgalmiTipus>();
            }
        }

        /// <summary>
        /// Treats kod as a comma-separated list of codes that may be wrapped in single quotes.
        /// Returns FE_V_JELLEG rows whose FI_KOD is one of them.
        /// </summary>
        public List<ForgalmiJelleg> GetFeszJellegValaszt(string kod)
        {
            try
            {
                // A null, empty or whitespace argument returns an empty list without querying.
                if (string.IsNullOrWhiteSpace(kod))
                {
                    return new List<ForgalmiJelleg>();
                }

                // Example: "'A','undefined','B','A'" loses "'undefined'," and becomes
                // "'A','B','A'". Splitting and trimming quotes gives A, B, A, and the HashSet
                // reduces that to {A, B}. Only quotes are trimmed, not spaces.
                var kodok = kod.Replace("'undefined',", "").Split(',')
                        .Select(k => k.Trim('\'')).Where(k => !string.IsNullOrWhiteSpace(k)).ToHashSet();

                // Input made only of separators or quotes, such as "," or "''", leaves the set
                // empty and returns an empty list.
                if (!kodok.Any())
                {
                    return new List<ForgalmiJelleg>();
                }

                // Rows with a null FI_KOD are left out. EF Core turns Contains on the local set
                // into an IN filter on FI_KOD.
                var JELLEGEK = Db.FE_V_JELLEG
                    .Where(j => j.FI_KOD != null && kodok.Contains(j.FI_KOD)
                )
                .Select(j => new ForgalmiJelleg
                (
                    j.NEV,
                    j.JELLEG_KOD,
                    j.FI_KOD,
                    false
                ))
                .ToList();

                return JELLEGEK;
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("GetFeszJellegValaszt", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<ForgalmiJelleg>();
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetFeszJellegValaszt", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<ForgalmiJelleg>();
            }
        }
        
        /// <summary>
        /// Lists operators whose KEZELOTIP is "O", sorted by KEZELONEV, as OrvosokValaszt items
        /// built from BELEPOKOD, KEZELONEV and ID_KEZELO.
        /// </summary>
        public List<OrvosokValaszt> GetOrvosokValogatasa()
        {
            try
            {
                var Orvosok = Db.KEZELO
                .Where(t => t.KEZELOTIP == "O")
                .OrderBy(t => t.KEZELONEV)
                .Select(t => new OrvosokValaszt
                (
                    t.BELEPOKOD,
                    t.KEZELONEV,
                    t.ID_KEZELO,
                    false
                )).ToList();
                return Orvosok;
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("GetOrvosokValogatasa", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<OrvosokValaszt>();
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetOrvosokValogatasa", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<OrvosokValaszt>();
            }
        }

        /// <summary>
        /// Lists result codes not marked archived (ARCHIV "N"), sorted by KOD.
        /// </summary>
        public List<FeszEredmenykod> GetFeszEredmeny()
        {
            try
            {
                var Eredmeny = Db.FE_EREDMENY_KOD
                .Where(t => t.ARCHIV == "N")
                .OrderBy(t => t.KOD)
                .Select(t => new FeszEredmenykod
                (
                    t.KOD,
                    t.MEGNEV,
                    false
                )).ToList();
                return Eredmeny;
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("GetFeszEredmeny", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<FeszEredmenykod>();
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetFeszEredmeny", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<FeszEredmenykod>();
            }
        }

        #region "SMS"
        /// <summary>
        /// Returns the SMS settings, creating default rows first. The seeding runs only when no
        /// SETUP ID starts with "SMS_". If even one such row exists, missing ones are not added.
        /// </summary>
        public SmsSetupClass SmsSetupParams()
        {
            // Ha nincsenek meg az SMS SETUP paraméterek, hozza létre...
            if (!Db.SETUP.Any(w => w.ID.StartsWith("SMS_")))
            {
                // Eight parameters are seeded, each with empty C_ERTEK and T_ERTEK and a null
                // N_ERTEK.
                var parameter = new SETUP[]
                {
                new SETUP() { ID = "SMS_ekezet_nelkul", C_ERTEK = "", N_ERTEK = null, T_ERTEK = "" },
                new SETUP() { ID = "SMS_kuldes", C_ERTEK = "", N_ERTEK = null, T_ERTEK = "" },
                new SETUP() { ID = "SMS_kuldes_ora", C_ERTEK = "", N_ERTEK = null, T_ERTEK = "" },
                new SETUP() { ID = "SMS_kuldes_probalkozas", C_ERTEK = "", N_ERTEK = null, T_ERTEK = "" },
                new SETUP() { ID = "SMS_nappal_korabban", C_ERTEK = "", N_ERTEK = null, T_ERTEK = "" },
                new SETUP() { ID = "SMS_szoveg", C_ERTEK = "", N_ERTEK = null, T_ERTEK = "" },
                new SETUP() { ID = "SMS_utolso_kuldes_datum", C_ERTEK = "", N_ERTEK = null, T_ERTEK = "" },
                new SETUP() { ID = "SMS_utolso_sikeres_kuldes", C_ERTEK = "", N_ERTEK = null, T_ERTEK = "" }
                };
                Db.SETUP.AddRange(parameter);
                try
                {
                    // A failed insert is not logged here. The catch simply rethrows, so the
                    // exception reaches the caller.
                    Db.SaveChanges();
                }
                catch
                {
                    throw;
                }
            }

            // SMS_szoveg is excluded because its text goes into SmsUzenet instead. Only the four
            // columns are fetched in SQL; after AsEnumerable, SmsSetupRec is built in memory from
            // them.
            var query = Db.SETUP
                        .Where(s => s.ID.StartsWith("SMS_") && s.ID != "SMS_szoveg")
                        .Select(s => new { s.ID, s.C_ERTEK, s.N_ERTEK, s.T_ERTEK })
                        .AsEnumerable()
                        .Select(s => new SmsSetupRec(s.ID, s.C_ERTEK, s.N_ERTEK, s.T_ERTEK))
                        .ToList();
            // Gives an empty string when the SMS_szoveg row is missing or its T_ERTEK is null.
            var SmsUzenet = Db.SETUP.FirstOrDefault(s => s.ID == "SMS_szoveg")?.T_ERTEK ?? "";
            SmsSetupClass parameterek = new SmsSetupClass();
            parameterek.SmsUzenet = SmsUzenet;
            parameterek.SmsSetupList = query;
            return parameterek;
        }

        /// <summary>
        /// Saves what SmsSetupParams loaded. Each list item updates the SETUP row with the same ID
        /// or adds a new one, then the message text is written to SMS_szoveg. Every change is
        /// collected first and written in a single SaveChanges call.
        /// </summary>
        public string SmsSetupSave(SmsSetupClass smsSetup)
        {
            try
            {
                foreach (var item in smsSetup.SmsSetupList)
                {
                    // Runs one database lookup per list item.
                    SETUP? rec = Db.SETUP.FirstOrDefault(x => x.ID == item.Id);
                    if (rec != null)
                    {
                        rec.C_ERTEK = item.C_Ertek;
                        rec.N_ERTEK = item.N_Ertek;
                        // All three value columns are overwritten, including with nulls from the
                        // item.
                        rec.T_ERTEK = item.T_Ertek;
                    }
                    else
                    {
                        Db.SETUP.Add(new SETUP
                        {
                            ID = item.Id,
                            C_ERTEK = item.C_Ertek,
                            N_ERTEK = item.N_Ertek,
                            T_ERTEK = item.T_Ertek
                        });
                    }
                }

                // The message is saved separately because SmsSetupParams keeps SMS_szoveg out of
                // SmsSetupList.
                var Id = "SMS_szoveg";
                SETUP? rec2 = Db.SETUP.FirstOrDefault(x => x.ID == Id);
                if (rec2 != null)
                {
                    rec2.T_ERTEK = smsSetup.SmsUzenet;
                }
                else
                {
                    // A newly created SMS_szoveg row gets only ID and T_ERTEK.
                    Db.SETUP.Add(new SETUP
                    {
                        ID = Id,
                        T_ERTEK = smsSetup.SmsUzenet
                    });
                }

                Db.SaveChanges();
                return "";
            }
            catch (Exception ex)
            {
                As.LogTableInsert("SmsSetupSave", "update", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                // The caller treats a non-empty return as the error text to show.
                return As.Cc("Nem sikerült a mentés.");
            }
        }
        #endregion

        /// <summary>
        /// Returns the examination type with the given ID_V_TIPUS as a VizsgTipusokRec, or null
        /// when no row matches. Errors are logged under the name GetElojegyzVizsgTipus.
        /// </summary>
        public VizsgTipusokRec ElvegezhetoVizsgEdit(decimal Id_Vizsg)
        {
            try
            {
                return Db.ELVEGEZHETO_VIZSGALAT_TIPUSOK
                .Where(e => e.ID_V_TIPUS == Id_Vizsg)
                .Select(e => new VizsgTipusokRec
                (
                    e.ID_V_TIPUS,
                    e.MEGNEV,
                    e.ARCHIV,
                    e.PERC,
                    e.TILTOTT_NAPOK,
                    e.MEGNEV_DE,
                    e.MEGNEV_EN,
                    e.MEGBIZOTT_FOGLALHAT,
                    e.FI_EGYSEG,
                    e.COMMENT,
                    e.COMMENT_DE,
                    e.COMMENT_EN,
                    e.LINK,
                    e.LINK_DE,
                    e.LINK_EN
                )).FirstOrDefault();
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("GetElojegyzVizsgTipus", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetElojegyzVizsgTipus", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            // Reached only after one of the catch blocks has logged an error.
            return null;
        }

        /// <summary>
        /// Loads every _BEAV row, with no filter or ordering. On failure it returns null rather
        /// than an empty list, so callers must check for null.
        /// </summary>
        public async Task<List<BeavKodRec>> BeavList()
        {
            try
            {
                var query = await Db._BEAV.Select(s => new BeavKodRec(s.ID_BEAV, s.BEAVKOD, s.BEAVNEV, s.NEMETPONT, s.BEAVERV, s.FEKVOKOD, s.JELENTHETO)).ToListAsync();
                return query;
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("BeavList", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return null;
            }
            catch (Exception ex)
            {
                As.LogTableInsert("BeavList", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return null;
            }
        }

        /// <summary>
        /// Returns the _BEAV row with the given ID_BEAV, or null when none matches or the query
        /// fails.
        /// </summary>
        public async Task<BeavKodRec> BeavEdit(decimal Id_Beav)
        {
            try
            {
                var query = await Db._BEAV.Where(t => t.ID_BEAV == Id_Beav).Select(s => new BeavKodRec(s.ID_BEAV, s.BEAVKOD, s.BEAVNEV, s.NEMETPONT, s.BEAVERV, s.FEKVOKOD, s.JELENTHETO)).FirstOrDefaultAsync();
                return query;
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("BeavEdit", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return null;
            }
            catch (Exception ex)
            {
                As.LogTableInsert("BeavEdit", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return null;
            }
        }

        /// <summary>
        /// Saves a procedure code: a positive Id_Beav updates the existing row and an Id_Beav of 0
        /// inserts a new one. Returns an empty string on success or a message from As.Cc.
        /// </summary>
        public async Task<string> SaveBeav(BeavKodRec s)
        {
            try
            {
                _BEAV row = new _BEAV();
                if (s.Id_Beav != 0 && s.Id_Beav > 0)
                {
                    // Find returns null for an unknown key. The property assignments below then
                    // throw a NullReferenceException, which the general catch reports as a failed
                    // save.
                    row = Db._BEAV.Find(s.Id_Beav);
                }
                row.BEAVNEV = s.BeavNev;
                row.BEAVKOD = s.Beavkod;
                row.NEMETPONT = s.NemetPont;
                row.BEAVERV = s.BeavErv;
                row.FEKVOKOD = s.FekvoKod;
                row.JELENTHETO = s.Jelentheto;
                // Only an Id_Beav of 0 adds the row. A row loaded by Find is already tracked by
                // the context, so SaveChangesAsync writes its changed columns.
                if (s.Id_Beav == 0)
                {
                    await Db._BEAV.AddAsync(row);
                }
                await Db.SaveChangesAsync();
                return "";
            }
            catch (DbUpdateException ex)
            {
                // Logged under the "update" operation for both inserts and updates.
                As.LogTableInsert("SaveBeav", "update", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return As.Cc("Nem sikerült a mentés.");
            }
            catch (Exception ex)
            {
                As.LogTableInsert("SaveBeav", "update", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return As.Cc("Nem sikerült a mentés.");
            }
        }
    }
}
