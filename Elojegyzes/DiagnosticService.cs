/*
 * Reads and writes examination requests in VIZSKER and their child rows, for two flows named Rtg
 * and Labor. Lookup methods fill pickers; each Save method writes the VIZSKER row first, then
 * replaces its child rows using the ID_VIZSKER it ends up with. Get…Beutalo methods load a request
 * back for editing, and Get…KeroLap methods gather patient, sender, unit, diagnosis and test data
 * for a printed sheet. DiagnDel marks a request deleted by setting MINTA_OK to "T". All methods
 * share one EloDbContext, and most catch exceptions, hand the message to As.LogTableInsert and
 * return null or a failure text.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Elojegyzes.Services;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using QRCoder;

namespace Elojegyzes
{
    /// <summary>
    /// Every query and save goes through the single db context held here, so a SaveChanges in one
    /// step also writes any other change the context is tracking at that moment.
    /// </summary>
    public class DiagnosticService
    {
        /// <summary>
        /// Entities returned by Find and ToList stay tracked by this context, which is what lets
        /// the Save methods change a loaded row just by assigning its properties.
        /// </summary>
        private readonly EloDbContext db;
        private readonly AdminService As;
        private readonly IHttpContextAccessor httpContextAccessor;
        private readonly IConfiguration config;
        public string? AltMessage { get; set; }
        public string? PopupMessage { get; set; }
        public Dictionary<string, string> Nyelv { get; set; } = new Dictionary<string, string>();
        public List<SelectListItem> Language { get; set; }
        public Dictionary<string, string> D { get; set; } = new Dictionary<string, string>();


        /// <summary>
        /// Only stores the injected services; nothing touches the database until a method is
        /// called.
        /// </summary>
        public DiagnosticService(EloDbContext db, AdminService As, IHttpContextAccessor httpContextAccessor, IConfiguration config)
        {
            this.db = db;
            this.As = As;
            this.httpContextAccessor = httpContextAccessor;
            this.config = config;
        }

        /// <summary>
        /// Both Save methods build their failure text through this wrapper, so whatever As.N
        /// returns for the Hungarian message is what SaveLaborBeutalo hands back on failure.
        /// </summary>
        public string Cc(string ertek)
        {
            return As.N(ertek);
        }

        /// <summary>
        /// Lists a patient's earlier requests at units whose SOURCET equals EgysegTip, newest
        /// MINTA_DATUM first. Only MINTA_OK "I" and "N" pass, so requests marked "T" by DiagnDel
        /// never appear, and the inner join to KEZELO drops any request whose ID_KEZELO has no
        /// matching user row.
        /// </summary>
        public async Task<List<KorabbiVizskerVizsgk>> KorabbiVizskers(decimal Id_Beteg, string EgysegTip)
        {

            try
            {
                // The status label comes from VizskerMinta_OkNev inside the final projection,
                // where EF Core runs that static method in memory on each fetched row; used in the
                // where clause instead, it could not be translated to SQL.
                return await (from v in db.VIZSKER
                              where v.ID_BETEG == Id_Beteg && v.EGYSEG.SOURCET == EgysegTip && (v.MINTA_OK == "I" || v.MINTA_OK == "N")
                              join k in db.KEZELO on v.ID_KEZELO equals k.ID_KEZELO
                              orderby v.MINTA_DATUM descending
                              select new KorabbiVizskerVizsgk
                              {
                                  Id = v.ID_VIZSKER,
                                  Id_History = v.ID_HISTORY,
                                  Id_Hist_Kert = v.ID_HISTORY_KERT,
                                  Keres_Datum = v.KERES_DATUM,
                                  Mintavetel = v.MINTA_DATUM,
                                  Intezet = v.EGYSEG.JELENTOKOD,
                                  Egyseg = v.EGYSEG.EGYSEGNEV,
                                  Egyseg_Id = v.ID_EGYSEG,
                                  Fi_Jarterkat = v.ID_JARTERKAT,
                                  Kerelem_Allapot = v.MINTA_OK,
                                  Kerelem_Allapot_Nev = VizskerMinta_OkNev(v.MINTA_OK),
                                  Kezelo = k.KEZELONEV,
                                  Kezelo_Id = v.ID_KEZELO,
                                  SampleId = v.K_SORSZ
                              }).ToListAsync();

            }
            catch (DbUpdateException ex)
            {
                // The inner exception's message is logged when there is one, otherwise the outer
                // one; execution then falls through to the null return.
                As.LogTableInsert("KorabbiVizskers", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("KorabbiVizskers", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            // Null marks a failed query, while an empty list means the patient simply has no such
            // requests; callers must tell the two apart.
            return null;

        }
        /// <summary>
        /// Any code outside the three arms, null included, falls to the discard arm and yields an
        /// empty string instead of throwing.
        /// </summary>
        private static string VizskerMinta_OkNev(string minta_ok)
        {
            return minta_ok switch
            {
                "N" => "Kérés",
                "I" => "Lelet",
                "T" => "Törölt",
                _ => ""
            };
        }


        /// <summary>
        /// Returns the active units (AKTIVEGYSEG "I") of one RENDSZERTIPUS, ordered by BELSOKOD, or
        /// null if the query throws.
        /// </summary>
        public List<VizsgEgysegRec> KeroEgysList(string EgysRendszTip)
        {
            try
            {
                // The anonymous projection is what becomes SQL; the second Select then calls the
                // VizsgEgysegRec constructor on the fetched values, a form EF Core accepts in the
                // final projection.
                var selectlist = (from e in db.EGYSEG
                                  where e.RENDSZERTIPUS == EgysRendszTip
                                  && e.AKTIVEGYSEG == "I"
                                  orderby e.BELSOKOD
                                  select new
                                  {
                                      Id_Egyseg = e.ID_EGYSEG,
                                      Nev = e.EGYSEGNEV,
                                      BelsoKod = e.BELSOKOD,
                                      Jelentokod = e.JELENTOKOD
                                  }).Select(s => new VizsgEgysegRec(s.Id_Egyseg, s.Nev, s.BelsoKod, s.Jelentokod)).ToList();
                return selectlist;

            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("KeroEgysList", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("KeroEgysList", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }

            return null;

        }

        /// <summary>
        /// Lists the active examination types (_EGYEDI.AKTIV "I") of one unit, ordered by name.
        /// Because the query starts from EGYSEG, an id with no EGYSEG row returns an empty list
        /// even if _EGYEDI rows reference it.
        /// </summary>
        public List<VegzoEgysVizsgTipRec> EgysVizsgList(decimal Id_Egyseg)
        {
            try
            {
                var selectlist = (from e in db.EGYSEG
                                  join ed in db._EGYEDI on e.ID_EGYSEG equals ed.ID_EGYSEG
                                  where e.ID_EGYSEG == Id_Egyseg && ed.AKTIV == "I"
                                  orderby ed.EGYEDI_NEV
                                  select new
                                  {
                                      // A null KAPACITAS arrives as 0, so the record cannot tell a
                                      // stored zero capacity from a missing one.
                                      Id_Egyedi = ed.ID_EGYEDI,
                                      Egyedi = ed.EGYEDI,
                                      Egyedi_Nev = ed.EGYEDI_NEV,
                                      Elojegyz = ed.ELOJEGYZ,
                                      Kapacitas = ed.KAPACITAS ?? 0
                                  }).Select(s => new VegzoEgysVizsgTipRec(s.Id_Egyedi, s.Egyedi, s.Egyedi_Nev, s.Elojegyz, s.Kapacitas)).ToList();
                return selectlist;

            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("EgysVizsgList", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("EgysVizsgList", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }

            return null;

        }
        /// <summary>
        /// OnlyActiveUsers is compared directly with AKTIVKEZELO, so the caller passes the flag
        /// value itself: "I" lists active referring doctors, "N" inactive ones, and any other
        /// string matches only rows holding that exact value.
        /// </summary>
        public List<VegzoKezeloRec> BekuldoOrvosList(string OnlyActiveUsers)
        {
            try
            {
                var selectlist = (from k in db.KEZELO
                                  where k.AKTIVKEZELO == OnlyActiveUsers && k.BEKULDO_ORVOS == "I"
                                  orderby k.KEZELONEV
                                  select new
                                  {
                                      Id_Kezelo = k.ID_KEZELO,
                                      BelepoKod = k.BELEPOKOD,
                                      Kezelonev = k.KEZELONEV
                                  }).Select(s => new VegzoKezeloRec(s.Id_Kezelo, s.BelepoKod, s.Kezelonev)).ToList();
                return selectlist;

            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("BekuldoOrvosList", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("BekuldoOrvosList", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }

            return null;

        }

        /// <summary>
        /// Exact match on BNOKOD, first row only. Null comes back both when no code matches and
        /// when the query throws, so a null result does not say which happened.
        /// </summary>
        public string BnoNameByCode(string BnoKod)
        {
            try
            {
                return (from b in db._BNO where b.BNOKOD == BnoKod select new { Nev = b.BNONEV }).Select(s => s.Nev).FirstOrDefault();
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("BnoNameByCode", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("BnoNameByCode", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            return null;

        }
        /// <summary>
        /// Searches active referring doctors for a picker. With no search text it returns all that
        /// have both a login code and a name; otherwise a doctor matches when BELEPOKOD starts with
        /// the text or KEZELONEV contains it, so "ab" matches code "ab12" or any name containing
        /// "ab".
        /// </summary>
        public List<BekorvRec> GetOrvosok(string? ertek)
        {
            try
            {
                // The blank-code and blank-name filter applies only to this unfiltered branch; the
                // search branch can return a row with an empty code when its name matches, or the
                // reverse.
                if (ertek == "" || ertek == null)
                {
                    return (from t in db.KEZELO
                            where t.AKTIVKEZELO == "I" && t.BEKULDO_ORVOS == "I" && t.BELEPOKOD != "" && t.KEZELONEV != ""
                            orderby t.KEZELONEV
                            select new BekorvRec(
                                t.ID_KEZELO,
                                t.BELEPOKOD,
                                t.KEZELONEV,
                                t.AKTIVKEZELO)).ToList();
                }
                else
                {
                    // StartsWith and Contains are translated to SQL, so whether "AB" matches "ab"
                    // follows the database collation rather than C# string comparison.
                    return (from t in db.KEZELO
                            where t.AKTIVKEZELO == "I" && t.BEKULDO_ORVOS == "I" && (t.BELEPOKOD.StartsWith(ertek) || t.KEZELONEV.Contains(ertek))
                            orderby t.KEZELONEV
                            select new BekorvRec(
                                t.ID_KEZELO,
                                t.BELEPOKOD,
                                t.KEZELONEV,
                                t.AKTIVKEZELO)).ToList();
                }
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("GetOrvosok", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetOrvosok", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            return null;
        }
        /// <summary>
        /// Builds dropdown items for active referring doctors: Value is ID_KEZELO as text and Text
        /// joins login code and name, so user 12 with code "K01" and name "Név" shows as "K01 -
        /// Név" and posts back "12".
        /// </summary>
        public List<SelectListItem> GetOrvosBekorv()
        {
            try
            {
                return (from t in db.KEZELO
                        where t.AKTIVKEZELO == "I" && t.BEKULDO_ORVOS == "I"
                        orderby t.KEZELONEV
                        select new SelectListItem()
                        {
                            Value = t.ID_KEZELO.ToString(),
                            Text = t.BELEPOKOD + " - " + t.KEZELONEV
                        }).ToList();
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("GetOrvosBekorv", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetOrvosBekorv", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// Saves an Rtg request without a transaction: the VIZSKER row, then KER_BNO, KER_IDO and
        /// KERES_SZOVEG, each with its own SaveChanges. A step that fails inside a try is logged
        /// and the method carries on, so earlier steps stay written; the KER_IDO and KERES_SZOVEG
        /// deletes sit outside any try, so their exceptions reach the caller.
        /// </summary>
        public string SaveRtgBeutalo(BeutaloRec s, int[] bnoIds, int[] vizsgIds, decimal Kezelo)
        {
            bool NewRecord = true;
            string Errors = "";
            decimal sorszam = 1;
            // K_SORSZ is a per-day sequence: the highest K_SORSZ among requests whose KERES_DATUM
            // falls on today, plus one, or 1 when today has none yet. For example, if today's
            // highest is 41, this save gets 42. Only a new request gets it (as KERES_DATUM), so an
            // edited one keeps its number.
            if (db.VIZSKER.Any(w => w.KERES_DATUM.Date == DateTime.Today.Date)) { sorszam = db.VIZSKER.Where(w => w.KERES_DATUM.Date == DateTime.Today.Date).Select(s => s.K_SORSZ).Max() + 1; }
            // An Id_Vizsker of 0 means a new request. Otherwise Find returns the row tracked by
            // the context, so the assignments that follow are written as an update by the next
            // SaveChanges.
            var save = new VIZSKER();
            if (s.Id_Vizsker != 0)
            {
                save = db.VIZSKER.Find(s.Id_Vizsker) ?? new VIZSKER();
                NewRecord = false;
            }
            save.ID_HISTORY = s.Id_Hist;
            // When the form gives no requester (0), the saving user is recorded as requester too:
            // Kero_Id_Kezelo 0 and Kezelo 15 store 15 in both KEZ_ID_KEZELO and ID_KEZELO.
            save.KEZ_ID_KEZELO = s.Kero_Id_Kezelo != 0 ? s.Kero_Id_Kezelo : Kezelo;
            save.ID_KEZELO = Kezelo;
            save.MINTA_DATUM = s.VizsgIdeje;
            save.ID_EGYSEG = s.Id_Egyseg;
            save.SURGOS = s.Surgos;
            save.ID_JARTERKAT = s.Fi_Jarterkat;
            save.EGY_ID_EGYSEG = s.Kero_Id_Egys;
            save.ID_BEKULDO = s.Bek;
            // NAPLO keeps at most the first 8 characters: "ABCDEFGHIJ" is stored as "ABCDEFGH". A
            // null Naplo throws here, before any try block, so the exception reaches the caller.
            if (s.Naplo.Length > 8)
            {
                save.NAPLO = s.Naplo.Substring(0, 8);
            }
            else { save.NAPLO = s.Naplo; }


            save.BEUT_KELTE = s.Kelt;
            // KER_SZOV holds at most the first 199 characters of the note, and "" when there is
            // none; the full note is written separately to KERES_SZOVEG further down, so a
            // 250-character note leaves 199 characters here and all 250 there.
            if (s.Megjegyzes != null)
            {
                if (s.Megjegyzes.Length > 199)
                {
                    save.KER_SZOV = s.Megjegyzes.Substring(0, 199);
                }
                else { save.KER_SZOV = s.Megjegyzes; }
            }
            else
            {
                save.KER_SZOV = "";
            }
            save.ID_BETEG = s.Id_Beteg;

            // These three are set on edits as well, so re-saving a request that stood at MINTA_OK
            // "I" or "T" puts it back to "N".
            save.FEKV_JARO = "2";
            save.MLISTA = "N";
            save.MINTA_OK = "N";

            // Only a new row gets the creation time and the day sequence number and is added to
            // the context; an edited row is already tracked, so its original KERES_DATUM and
            // K_SORSZ stay.
            if (NewRecord)
            {
                save.KERES_DATUM = DateTime.Now;
                save.K_SORSZ = sorszam;
                db.VIZSKER.Add(save);
            }

            try
            {

                // The log entry is written before SaveChanges, so for a new request its key reads
                // "VIZSKER|0" and the serialized row does not yet carry its final ID_VIZSKER.
                As.DbLog("VIZSKER|" + s.Id_Vizsker.ToString(), "SAVE", Newtonsoft.Json.JsonConvert.SerializeObject(save), "SaveRtgBeutalo");
                // Every child row below reads save.ID_VIZSKER after this call, so for a new
                // request they depend on the key being filled in here.
                db.SaveChanges();

            }
            catch (DbUpdateException ex)
            {
                // A failed VIZSKER save is logged and the method still goes on to the child rows,
                // using whatever ID_VIZSKER the entity holds at that point.
                As.LogTableInsert("SaveRtgBeutalo", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, Kezelo);
                Errors += Cc("Nem sikerült a mentés!");
            }
            catch (Exception ex)
            {
                As.LogTableInsert("SaveRtgBeutalo", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, Kezelo);
                Errors += Cc("Nem sikerült a mentés!");
            }

            // Diagnoses are replaced wholesale: every KER_BNO of the request is removed and saved,
            // then one row per bnoIds entry is inserted; for a brand-new request the removal finds
            // nothing.
            var kerbno = db.KER_BNO.Where(w => w.ID_VIZSKER == save.ID_VIZSKER).ToList();
            if (kerbno != null)
            {
                db.KER_BNO.RemoveRange(kerbno);
                try
                {
                    As.DbLog("KER_BNO|" + save.ID_VIZSKER.ToString(), "DELETE", Newtonsoft.Json.JsonConvert.SerializeObject(kerbno), "SaveRtgBeutalo_Remove_KER_BNO");
                    db.SaveChanges();
                }
                catch (DbUpdateException ex)
                {
                    As.LogTableInsert("SaveRtgBeutalo_Remove_KER_BNO", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, Kezelo);
                    Errors += Cc("Nem sikerült a mentés!");
                }
                catch (Exception ex)
                {
                    As.LogTableInsert("SaveRtgBeutalo_Remove_KER_BNO", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, Kezelo);
                    Errors += Cc("Nem sikerült a mentés!");
                }
            }

            // Each diagnosis is saved with its own SaveChanges, so a failure on one id is logged
            // while the others still go in. Repeated ids in bnoIds are inserted as separate rows;
            // nothing here filters them.
            foreach (int b in bnoIds)
            {

                var kerbno1 = new KER_BNO();
                kerbno1.ID_VIZSKER = save.ID_VIZSKER;
                kerbno1.ID_BNO = b;

                db.KER_BNO.Add(kerbno1);
                try
                {
                    As.DbLog("KER_BNO|" + b.ToString(), "INSERT", Newtonsoft.Json.JsonConvert.SerializeObject(kerbno1), "SaveRtgBeutalo_KER_BNO");
                    db.SaveChanges();
                }
                catch (DbUpdateException ex)
                {
                    As.LogTableInsert("SaveRtgBeutalo_KER_BNO", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, Kezelo);
                    Errors += Cc("Nem sikerült a mentés!");
                }
                catch (Exception ex)
                {
                    As.LogTableInsert("SaveRtgBeutalo_KER_BNO", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, Kezelo);
                    Errors += Cc("Nem sikerült a mentés!");
                }


            }

            // KER_IDO rows are replaced the same way, keyed on FI_VIZSKER; this delete and its
            // SaveChanges are not inside a try, so an exception here propagates to the caller.
            var keridos = db.KER_IDO.Where(w => w.FI_VIZSKER == save.ID_VIZSKER).ToList();
            db.KER_IDO.RemoveRange(keridos);
            As.DbLog("KER_IDO|" + save.ID_VIZSKER.ToString(), "DELETE", Newtonsoft.Json.JsonConvert.SerializeObject(keridos), "SaveRtgBeutalo_Remove_KER_IDO");
            db.SaveChanges();
            // One KER_IDO per requested examination id, each stamped with the current time and
            // saved on its own.
            foreach (int v in vizsgIds)
            {

                var keridos1 = new KER_IDO();
                keridos1.FI_VIZSKER = save.ID_VIZSKER;
                keridos1.FI_EGYEDI = v;
                // The EGYEDI code is copied from _EGYEDI for each id; an id with no _EGYEDI row
                // gets "" rather than failing.
                keridos1.EGYEDI = db._EGYEDI.Where(w => w.ID_EGYEDI == v).Select(s => s.EGYEDI).FirstOrDefault() ?? "";
                keridos1.KERIDO = DateTime.Now;
                db.KER_IDO.Add(keridos1);
                try
                {
                    As.DbLog("KER_IDO|" + save.ID_VIZSKER.ToString(), "INSERT", Newtonsoft.Json.JsonConvert.SerializeObject(keridos1), "SaveRtgBeutalo_KER_IDO");
                    db.SaveChanges();
                }
                catch (DbUpdateException ex)
                {
                    As.LogTableInsert("SaveRtgBeutalo_KER_IDO", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, Kezelo);
                    Errors += Cc("Nem sikerült a mentés!");
                }
                catch (Exception ex)
                {
                    As.LogTableInsert("SaveRtgBeutalo_KER_IDO", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, Kezelo);
                    Errors += Cc("Nem sikerült a mentés!");
                }


            }

            // Only the first KERES_SZOVEG row of the request is removed. Clearing the note (null
            // Megjegyzes) therefore deletes the stored text and inserts nothing in its place.
            var kerszoveg = db.KERES_SZOVEG.Where(w => w.IF_VIZSKER == save.ID_VIZSKER).FirstOrDefault();
            if (kerszoveg != null)
            {
                db.KERES_SZOVEG.Remove(kerszoveg);
                As.DbLog("KERES_SZOVEG|" + save.ID_VIZSKER.ToString(), "DELETE", Newtonsoft.Json.JsonConvert.SerializeObject(kerszoveg), "SaveRtgBeutalo_Remove_KERES_SZOVEG");
                db.SaveChanges();
            }

            if (s.Megjegyzes != null)
            {
                var kerszoveg1 = new KERES_SZOVEG();
                kerszoveg1.IF_VIZSKER = save.ID_VIZSKER;
                // The CRYPT label depends only on length: 9 or more characters gives "AES256", 8
                // or fewer "NONE". The text goes through As.EncryptDocument either way, and the
                // sheet readers hand this label back to As.GetDoksi together with SZOVEG_NEW.
                if (s.Megjegyzes.Length > 8)
                {
                    kerszoveg1.CRYPT = "AES256";
                }
                else { kerszoveg1.CRYPT = "NONE"; }
                kerszoveg1.SZOVEG_NEW = As.EncryptDocument(s.Megjegyzes);
                db.KERES_SZOVEG.Add(kerszoveg1);
                try
                {
                    As.DbLog("KERES_SZOVEG|" + save.ID_VIZSKER.ToString(), "INSERT", Newtonsoft.Json.JsonConvert.SerializeObject(kerszoveg1), "SaveRtgBeutalo_KERES_SZOVEG");
                    db.SaveChanges();
                }
                catch (DbUpdateException ex)
                {
                    As.LogTableInsert("SaveRtgBeutalo_KERES_SZOVEG", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, Kezelo);
                    Errors += Cc("Nem sikerült a mentés!");
                }
                catch (Exception ex)
                {
                    As.LogTableInsert("SaveRtgBeutalo_KERES_SZOVEG", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, Kezelo);
                    Errors += Cc("Nem sikerült a mentés!");
                }
            }
            // Callers receive an empty string whenever the method returns normally; step failures
            // caught above are recorded only through As.LogTableInsert.
            return "";
        }

        /// <summary>
        /// Loads the earliest Rtg request of one ID_HISTORY, by KERES_DATUM then ID_VIZSKER, for
        /// editing, together with its diagnoses, its REQUEST test ids and the sender label. Unlike
        /// the Labor loaders it has no try block, so query exceptions reach the caller.
        /// </summary>
        public async Task<RtgBeutaloDataRec> GetRtgBeutaloNewAsync(decimal hist)
        {
            // Nullable columns are replaced with 0, "" or DateTime.MinValue so the record always
            // receives values, and MINTA_DATUM is passed unchanged in both its positions. The
            // history argument is ID_HISTORY here, whereas the Labor loaders pass ID_HISTORY_KERT.
            var beutalo = await (from v in db.VIZSKER
                                 where v.ID_HISTORY == hist
                                 orderby v.KERES_DATUM, v.ID_VIZSKER
                                 select new BeutaloRec
                                 (
                                     v.ID_VIZSKER,
                                     v.ID_HISTORY ?? 0,
                                     v.ID_BETEG ?? 0,
                                     v.KEZ_ID_KEZELO ?? 0,
                                     v.ID_KEZELO ?? 0,
                                     v.MINTA_DATUM,
                                     v.SURGOS,
                                     v.ID_JARTERKAT ?? "",
                                     v.ID_EGYSEG,
                                     v.EGY_ID_EGYSEG ?? 0,
                                     v.ID_BEKULDO ?? 0,
                                     v.NAPLO ?? "",
                                     v.BEUT_KELTE ?? DateTime.MinValue,
                                     v.KER_SZOV ?? "",
                                     null,
                                     "",
                                     v.FI_MINTATIP,
                                     v.MINTA_DATUM != null ? v.MINTA_DATUM : (DateTime?)null
                                 )
                                 ).FirstOrDefaultAsync();

            if (beutalo == null)
            {
                // Kezelhető hibaállapot: nem található a record
                return null;
            }
            if (beutalo != null)
            {
                // Inner join to _BNO: a KER_BNO row whose ID_BNO has no _BNO entry is left out.
                // Codes are trimmed of surrounding spaces, and a missing BNONEV becomes "".
                var Bnokok = await (from kb in db.KER_BNO
                                    where kb.ID_VIZSKER == beutalo.Id_Vizsker
                                    join bno in db._BNO on kb.ID_BNO equals bno.ID_BNO
                                    select new DiagnosisBnoItem(
                                        (int)bno.ID_BNO,
                                        bno.BNOKOD.Trim(),
                                        bno.BNONEV ?? "")
                                    ).ToListAsync();
                if (Bnokok != null)
                {
                    // BnoIds holds REQUEST.TESTID values reached through NAPIBETEG.HREQUID; rows
                    // with a null TESTID are filtered out before the int cast, which could not
                    // convert them.
                    var BnoIds = await (from r in db.REQUEST
                                        join nb in db.NAPIBETEG on r.NBID equals nb.NBID
                                        where nb.HREQUID == beutalo.Id_Vizsker && r.TESTID != null
                                        select (int)r.TESTID).ToArrayAsync();
                    if (BnoIds != null)
                    {
                        // The sender label is "BEKULDOKOD - BEKULDONEV" from _BEKULDO, such as "B1
                        // - Név", or "" when ID_BEKULDO (0 if it was null) has no row.
                        var beutaloadatok = await db._BEKULDO
                            .Where(w => w.ID_BEKULDO == beutalo.Bek)
                            .Select(s => s.BEKULDOKOD + " - " + s.BEKULDONEV)
                            .FirstOrDefaultAsync() ?? "";
                        return new RtgBeutaloDataRec(beutalo, Bnokok, BnoIds, beutaloadatok);
                    }
                    // Esetleges kezelhető hibaállapot: nem sikerült a kérések lekérdezése
                    return null;
                }
                else
                {
                    // Esetleges kezelhető hibaállapot: nem sikerült a kerBno-k lekérdezése
                    return null;
                }
            }

            // Esetleges kezelhető hibaállapot: nem sikerült a beutalo lekérdezése
            return null;
        }


        /// <summary>
        /// Same assembly as GetRtgBeutaloNewAsync but keyed on ID_VIZSKER, the key Find uses, so at
        /// most one row matches and no ordering is needed; it likewise lets exceptions reach the
        /// caller.
        /// </summary>
        public async Task<RtgBeutaloDataRec> GetRtgBeutaloAsync(decimal Id_Vizsker)
        {
            var beutalo = await (from v in db.VIZSKER
                                 where v.ID_VIZSKER == Id_Vizsker
                                 select new BeutaloRec
                                 (
                                     v.ID_VIZSKER,
                                     v.ID_HISTORY ?? 0,
                                     v.ID_BETEG ?? 0,
                                     v.KEZ_ID_KEZELO ?? 0,
                                     v.ID_KEZELO ?? 0,
                                     v.MINTA_DATUM,
                                     v.SURGOS,
                                     v.ID_JARTERKAT ?? "",
                                     v.ID_EGYSEG,
                                     v.EGY_ID_EGYSEG ?? 0,
                                     v.ID_BEKULDO ?? 0,
                                     v.NAPLO ?? "",
                                     v.BEUT_KELTE ?? DateTime.MinValue,
                                     v.KER_SZOV ?? "",
                                     null,
                                    "",
                                    v.FI_MINTATIP,
                                    v.MINTA_DATUM != null ? v.MINTA_DATUM : (DateTime?)null
                                 )
                                 ).FirstOrDefaultAsync();

            if (beutalo == null)
            {
                // Kezelhető hibaállapot: nem található a record
                return null;
            }
            if (beutalo != null)
            {
                var Bnokok = await (from kb in db.KER_BNO
                                    where kb.ID_VIZSKER == beutalo.Id_Vizsker
                                    join bno in db._BNO on kb.ID_BNO equals bno.ID_BNO
                                    select new DiagnosisBnoItem(
                                        (int)bno.ID_BNO,
                                        bno.BNOKOD.Trim(),
                                        bno.BNONEV ?? "")
                                    ).ToListAsync();
                if (Bnokok != null)
                {
                    var BnoIds = await (from r in db.REQUEST
                                        join nb in db.NAPIBETEG on r.NBID equals nb.NBID
                                        where nb.HREQUID == beutalo.Id_Vizsker && r.TESTID != null
                                        select (int)r.TESTID).ToArrayAsync();
                    if (BnoIds != null)
                    {
                        var beutaloadatok = await db._BEKULDO
                            .Where(w => w.ID_BEKULDO == beutalo.Bek)
                            .Select(s => s.BEKULDOKOD + " - " + s.BEKULDONEV)
                            .FirstOrDefaultAsync() ?? "";
                        return new RtgBeutaloDataRec(beutalo, Bnokok, BnoIds, beutaloadatok);
                    }
                    // Esetleges kezelhető hibaállapot: nem sikerült a kérések lekérdezése
                    return null;
                }
                else
                {
                    // Esetleges kezelhető hibaállapot: nem sikerült a kerBno-k lekérdezése
                    return null;
                }
            }

            // Esetleges kezelhető hibaállapot: nem sikerült a beutalo lekérdezése
            return null;
        }

        /// <summary>
        /// Lists the tests (TEST0) a unit can perform: only rows with JELZES, AKTIV and EGYEDI all
        /// "I", ordered by MEGNEVEZES. Nullable text columns become "" except BOVITETTNEV, which is
        /// passed as it is.
        /// </summary>
        public List<VegezhetoLabRec> VegezhetoLabList(decimal Id_Egyseg)
        {
            try
            {
                var selectlist = (from t in db.TEST0
                                  where t.JELZES == "I" && t.AKTIV == "I" && t.EGYEDI == "I"
                                  && t.FI_EGYSEG == Id_Egyseg
                                  orderby t.MEGNEVEZES
                                  select new
                                  {
                                      TestId = t.TESTID,
                                      Megnevezes = t.MEGNEVEZES ?? "",
                                      RovNev = t.ROVNEV ?? "",
                                      Jelzes = t.JELZES ?? "",
                                      Szures = t.VSOR ?? "",
                                      Surgos = t.SURGOS ?? "",
                                      BovitettNev = t.BOVITETTNEV,
                                  }).Select(s => new VegezhetoLabRec(s.TestId, s.Megnevezes, s.RovNev, s.Jelzes, s.Szures, s.Surgos, s.BovitettNev)).ToList();
                return selectlist;

            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("VegezhetoLabList", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("VegezhetoLabList", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }

            return null;

        }

        /// <summary>
        /// Lists every test group of a unit with no active filter and no ordering, so the order is
        /// whatever the database returns.
        /// </summary>
        public List<CsopLabVizsgRec> CsopLabVizsgList(decimal Id_Egyseg)
        {
            try
            {
                var csoport = db.TEST_CSOPORT
                                .Where(t => t.FI_EGYSEG == Id_Egyseg)
                                .Select(t => new
                                {
                                    Id_Csop = t.ID_CSOPORT,
                                    Fi_Egyseg = t.FI_EGYSEG,
                                    Megnev = t.MEGNEV,
                                    Elevul = t.ELEVUL
                                }).Select(s => new CsopLabVizsgRec(s.Id_Csop, s.Fi_Egyseg, s.Megnev, s.Elevul)).ToList();
                return csoport;

            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("CsopLabVizsgList", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("CsopLabVizsgList", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }

            return null;

        }

        /// <summary>
        /// Returns only the member test ids of group Id, each as a nullable int; an unknown group
        /// gives an empty list, a failed query null.
        /// </summary>
        public async Task<List<CsopLabVizsgTagokRec>> CsopLabVizsgTagokAsync(decimal Id)
        {

            try
            {
                var tagok = await db.TEST_TAGOK
                     .Where(t => t.IF_CSOPORT == Id)
                     .Select(t => new
                     {
                         Id_Csop = t.IF_CSOPORT,
                         Testid = t.IF_TESTID
                     }).Select(s => new CsopLabVizsgTagokRec((Int32?)s.Testid)).ToListAsync(); 
                return tagok;

            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("CsopLabVizsgList", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("CsopLabVizsgList", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }

            return null;

        }
        /// <summary>
        /// Saves a Labor request inside one transaction: the VIZSKER row, its KER_BNO rows, its
        /// NAPIBETEG row and the REQUEST rows under it. Any exception rolls all of it back and
        /// returns the Cc failure text; success returns "".
        /// </summary>
        public string SaveLaborBeutalo(BeutaloRec s, int[] bnoIds, int[] vizsgIds, decimal Kezelo)
        {
            // Each SaveChanges below runs inside this transaction, so nothing becomes permanent
            // until Commit, and Rollback undoes every row written earlier in the call.
            using (var tx = db.Database.BeginTransaction())
            {
                try
                {
                    bool NewRecord = true;
                    decimal sorszam = 1;
                    // K_SORSZ follows the same day-sequence rule as in SaveRtgBeutalo, and only a
                    // new row receives it.
                    if (db.VIZSKER.Any(w => w.KERES_DATUM.Date == DateTime.Today.Date)) { sorszam = db.VIZSKER.Where(w => w.KERES_DATUM.Date == DateTime.Today.Date).Select(s => s.K_SORSZ).Max() + 1; }
                    var save = new VIZSKER();
                    if (s.Id_Vizsker != 0)
                    {
                        save = db.VIZSKER.Find(s.Id_Vizsker) ?? new VIZSKER();
                        NewRecord = false;
                    }
                    // Id_Hist goes into both history columns. The Labor loaders read it back from
                    // ID_HISTORY_KERT, and GetLaborKeroLapAsync joins ID_HISTORY_KERT to
                    // TEST_CSOPORT.ID_CSOPORT to find a group name.
                    save.ID_HISTORY_KERT = s.Id_Hist;
                    save.ID_HISTORY = s.Id_Hist;
                    // Unlike the Rtg save, a requester of 0 is stored as it is, with no fallback
                    // to Kezelo; NAPLO and the note are also stored untruncated here.
                    save.KEZ_ID_KEZELO = s.Kero_Id_Kezelo;
                    save.ID_KEZELO = Kezelo;
                    save.MINTA_DATUM = s.VizsgIdeje;
                    save.ID_EGYSEG = s.Id_Egyseg;
                    save.SURGOS = s.Surgos;
                    save.ID_JARTERKAT = s.Fi_Jarterkat;
                    save.EGY_ID_EGYSEG = s.Kero_Id_Egys;
                    save.ID_BEKULDO = s.Bek;
                    save.NAPLO = s.Naplo;
                    save.BEUT_KELTE = s.Kelt;
                    save.KER_SZOV = s.Megjegyzes;
                    save.ID_BETEG = s.Id_Beteg;

                    save.FEKV_JARO = "2";
                    save.MLISTA = "N";
                    save.MINTA_OK = "N";

                    save.FI_MINTATIP = s.Fi_Mintatip;
                    // A given MintaDatum overrides VizsgIdeje for MINTA_DATUM: with VizsgIdeje at
                    // 9:00 and MintaDatum at 10:30, 10:30 is stored.
                    if (s.MintaDatum != null)
                    {
                        save.MINTA_DATUM = (DateTime)s.MintaDatum;
                    }
                    if (NewRecord)
                    {
                        save.KERES_DATUM = DateTime.Now;
                        save.K_SORSZ = sorszam;
                        db.VIZSKER.Add(save);
                    }

                    // Logged before SaveChanges and labelled INSERT even on edits; for a new row
                    // the ID_VIZSKER in the key is not yet assigned.
                    As.DbLog("VIZSKER|" + save.ID_VIZSKER.ToString(), "INSERT", Newtonsoft.Json.JsonConvert.SerializeObject(save), "SaveLaborBeutalo");
                    db.SaveChanges();

                    // KER_BNO rows are replaced as in the Rtg save, but inside the transaction, so
                    // a failure on one diagnosis undoes the whole save.
                    var kerbno = db.KER_BNO
                        .Where(w => w.ID_VIZSKER == save.ID_VIZSKER)
                        .ToList();

                    db.KER_BNO.RemoveRange(kerbno);
                    As.DbLog("KER_BNO|" + save.ID_VIZSKER.ToString(), "DELETE", Newtonsoft.Json.JsonConvert.SerializeObject(kerbno), "SaveLaborBeutalo_Remove_KER_BNO");
                    db.SaveChanges();

                    foreach (int b in bnoIds)
                    {
                        var kerbno1 = new KER_BNO();
                        kerbno1.ID_VIZSKER = save.ID_VIZSKER;
                        kerbno1.ID_BNO = b;

                        db.KER_BNO.Add(kerbno1);
                        As.DbLog("KER_BNO|" + save.ID_VIZSKER.ToString(), "INSERT", Newtonsoft.Json.JsonConvert.SerializeObject(kerbno1), "SaveLaborBeutalo_KER_BNO");
                        db.SaveChanges();
                    }

                    // An edit reuses the NAPIBETEG row already linked through HREQUID; a new
                    // request always starts a fresh one.
                    var nb = new NAPIBETEG();
                    if (!NewRecord)
                    {
                        nb = db.NAPIBETEG.Where(x => x.HREQUID == s.Id_Vizsker).FirstOrDefault() ?? new NAPIBETEG();
                    }

                    nb.HPATID = s.Id_Beteg;
                    nb.HREQUID = save.ID_VIZSKER;
                    // HSAMPLEID mirrors the request's K_SORSZ, so on an edit it keeps the day
                    // number from the original save.
                    nb.HSAMPLEID = save.K_SORSZ;
                    nb.TIPUS = s.Surgos;
                    // Only the first diagnosis goes into NAPIBETEG.BNOKOD, trimmed: bnoIds {17, 5}
                    // stores the code of 17, and an id with no _BNO row stores null. An empty
                    // bnoIds leaves BNOKOD as it was.
                    if (bnoIds.Count() > 0)
                    {
                        nb.BNOKOD = db._BNO.Where(w => w.ID_BNO == bnoIds[0]).Select(s => s.BNOKOD).FirstOrDefault()?.Trim();
                    }
                    nb.TERKAT = s.Fi_Jarterkat;
                    nb.hbmegjegy = s.Megjegyzes;
                    // Only a new NAPIBETEG is added; the REQUEST rows below key on nb.NBID as it
                    // stands after the following SaveChanges.
                    if (NewRecord) { db.NAPIBETEG.Add(nb); }
                    As.DbLog("NAPIBETEG|" + nb.NBID.ToString(), "INSERT", Newtonsoft.Json.JsonConvert.SerializeObject(nb), "SaveLaborBeutalo_NAPIBETEG");
                    db.SaveChanges();


                    // All REQUEST rows under this NAPIBETEG are deleted and one is inserted per
                    // vizsgIds entry with STATUS "J", so after a successful save the REQUEST rows
                    // match vizsgIds exactly, duplicates included.
                    var requests = db.REQUEST.Where(w => w.NBID == nb.NBID).ToList();
                    db.REQUEST.RemoveRange(requests);
                    As.DbLog("REQUEST|" + nb.NBID.ToString(), "DELETE", Newtonsoft.Json.JsonConvert.SerializeObject(requests), "SaveLaborBeutalo_Remove_REQUEST");
                    db.SaveChanges();

                    foreach (int v in vizsgIds)
                    {
                        var req = new REQUEST();

                        req.TESTID = v;
                        req.NBID = nb.NBID;
                        req.STATUS = "J";
                        db.REQUEST.Add(req);
                        As.DbLog("REQUEST|" + nb.NBID.ToString(), "INSERT", Newtonsoft.Json.JsonConvert.SerializeObject(req), "SaveLaborBeutalo_REQUEST");
                        db.SaveChanges();
                    }

                    // Commit makes every step above permanent at once; if it is never reached,
                    // disposing the transaction rolls it back.
                    tx.Commit();
                }
                catch (DbUpdateException ex)
                {
                    // Rollback undoes every SaveChanges made in this call; the returned text is
                    // non-empty, which is how a caller tells failure from the empty success
                    // result.
                    tx.Rollback();
                    As.LogTableInsert("SaveRtgBeutalo", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, Kezelo);
                    return Cc("Nem sikerült a mentés!");
                }
                catch (Exception ex)
                {
                    tx.Rollback();
                    As.LogTableInsert("SaveRtgBeutalo", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, Kezelo);
                    return Cc("Nem sikerült a mentés!");
                }
            }

            return "";
        }

        /// <summary>
        /// Loads the earliest Labor request of one ID_HISTORY for editing. It differs from
        /// GetRtgBeutaloNewAsync by passing ID_HISTORY_KERT as the record's history value and by
        /// catching exceptions, logging them and returning null.
        /// </summary>
        public async Task<LaborBeutaloDataRec?> GetLaborBeutaloNewAsync(decimal hist)
        {
            try
            {
                var beutalo = await (from v in db.VIZSKER
                                     where v.ID_HISTORY == hist
                                     orderby v.KERES_DATUM, v.ID_VIZSKER
                                     select new BeutaloRec
                                     (
                                         v.ID_VIZSKER,
                                         v.ID_HISTORY_KERT ?? 0,
                                         v.ID_BETEG ?? 0,
                                         v.KEZ_ID_KEZELO ?? 0,
                                         v.ID_KEZELO ?? 0,
                                         v.MINTA_DATUM,
                                         v.SURGOS,
                                         v.ID_JARTERKAT ?? "",
                                         v.ID_EGYSEG,
                                         v.EGY_ID_EGYSEG ?? 0,
                                         v.ID_BEKULDO ?? 0,
                                         v.NAPLO ?? "",
                                         v.BEUT_KELTE ?? DateTime.MinValue,
                                         v.KER_SZOV ?? "",
                                         null,
                                         "",
                                        v.FI_MINTATIP,
                                        v.MINTA_DATUM != null ? v.MINTA_DATUM : (DateTime?)null

                                     )
                                     ).FirstOrDefaultAsync();

                if (beutalo == null)
                {
                    // Kezelhető hibaállapot: nem található a record
                    return null;
                }

                // Diagnoses are read exactly as in the Rtg loaders, trimmed and joined to _BNO, so
                // the edit form sees the same list whichever flow saved them.
                var Bnokok = await (from kb in db.KER_BNO
                                    where kb.ID_VIZSKER == beutalo.Id_Vizsker
                                    join bno in db._BNO on kb.ID_BNO equals bno.ID_BNO
                                    select new DiagnosisBnoItem(
                                        (int)bno.ID_BNO,
                                        bno.BNOKOD.Trim(),
                                        bno.BNONEV ?? "")
                                    ).ToListAsync();
                if (Bnokok == null)
                {
                    // Esetleges kezelhető hibaállapot: nem sikerült a kerBno-k lekérdezése
                    return null;
                }
                // VizsgIds are the TESTID values of the REQUEST rows that SaveLaborBeutalo wrote
                // under this request's NAPIBETEG, so the edit form gets back the tests chosen at
                // the last save.
                var VizsgIds = await (from r in db.REQUEST
                                      join nb in db.NAPIBETEG on r.NBID equals nb.NBID
                                      where nb.HREQUID == beutalo.Id_Vizsker && r.TESTID != null
                                      select (int)r.TESTID).ToArrayAsync();
                if (VizsgIds == null)
                {
                    // Esetleges kezelhető hibaállapot: nem sikerült a kérések lekérdezése
                    return null;
                }
                var beutaloadatok = await db._BEKULDO
                    .Where(w => w.ID_BEKULDO == beutalo.Bek)
                    .Select(s => s.BEKULDOKOD + " - " + s.BEKULDONEV)
                    .FirstOrDefaultAsync() ?? "";
                return new LaborBeutaloDataRec(beutalo, Bnokok, VizsgIds, beutaloadatok);

            }

            catch (DbUpdateException ex)
            {
                As.LogTableInsert("GetLaborBeutaloAsync", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return null;
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetLaborBeutaloAsync", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return null;
            }
        }

        /// <summary>
        /// Same as GetLaborBeutaloNewAsync but keyed on ID_VIZSKER, so at most one request matches.
        /// </summary>
        public async Task<LaborBeutaloDataRec?> GetLaborBeutaloAsync(decimal Id_Vizsker)
        {
            try
            {
                var beutalo = await (from v in db.VIZSKER
                                     where v.ID_VIZSKER == Id_Vizsker
                                     select new BeutaloRec
                                     (
                                         v.ID_VIZSKER,
                                         v.ID_HISTORY_KERT ?? 0,
                                         v.ID_BETEG ?? 0,
                                         v.KEZ_ID_KEZELO ?? 0,
                                         v.ID_KEZELO ?? 0,
                                         v.MINTA_DATUM,
                                         v.SURGOS,
                                         v.ID_JARTERKAT ?? "",
                                         v.ID_EGYSEG,
                                         v.EGY_ID_EGYSEG ?? 0,
                                         v.ID_BEKULDO ?? 0,
                                         v.NAPLO ?? "",
                                         v.BEUT_KELTE ?? DateTime.MinValue,
                                         v.KER_SZOV ?? "",
                                         null,
                                     "",
                                    v.FI_MINTATIP,
                                    v.MINTA_DATUM != null ? v.MINTA_DATUM : (DateTime?)null
                                     )
                                     ).FirstOrDefaultAsync();

                if (beutalo == null)
                {
                    // Kezelhető hibaállapot: nem található a record
                    return null;
                }

                var Bnokok = await (from kb in db.KER_BNO
                                    where kb.ID_VIZSKER == beutalo.Id_Vizsker
                                    join bno in db._BNO on kb.ID_BNO equals bno.ID_BNO
                                    select new DiagnosisBnoItem(
                                        (int)bno.ID_BNO,
                                        bno.BNOKOD.Trim(),
                                        bno.BNONEV ?? "")
                                    ).ToListAsync();
                if (Bnokok == null)
                {
                    // Esetleges kezelhető hibaállapot: nem sikerült a kerBno-k lekérdezése
                    return null;
                }
                var VizsgIds = await (from r in db.REQUEST
                                      join nb in db.NAPIBETEG on r.NBID equals nb.NBID
                                      where nb.HREQUID == beutalo.Id_Vizsker && r.TESTID != null
                                      select (int)r.TESTID).ToArrayAsync();
                if (VizsgIds == null)
                {
                    // Esetleges kezelhető hibaállapot: nem sikerült a kérések lekérdezése
                    return null;
                }
                var beutaloadatok = await db._BEKULDO
                    .Where(w => w.ID_BEKULDO == beutalo.Bek)
                    .Select(s => s.BEKULDOKOD + " - " + s.BEKULDONEV)
                    .FirstOrDefaultAsync() ?? "";
                return new LaborBeutaloDataRec(beutalo, Bnokok, VizsgIds, beutaloadatok);

            }

            catch (DbUpdateException ex)
            {
                As.LogTableInsert("GetLaborBeutaloAsync", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return null;
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetLaborBeutaloAsync", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return null;
            }
        }

        /// <summary>
        /// Builds the Labor request sheet for patient id (given as text) and request Id_Vizsker in
        /// separate steps: patient data, request number and time, gender name, test names, unit
        /// name and the saving user's name. Any exception, an unparsable id included, is logged and
        /// yields null.
        /// </summary>
        public async Task<LabKerModel?> GetLaborKeroLapAsync(string id, decimal Id_Vizsker)
        {
            try
            {

                // The first REQUEST.TESTID under the request's first NAPIBETEG serves only as a
                // gate: a request with no REQUEST rows, or whose first row has a null TESTID,
                // returns null before the sheet is built.
                var npid = await db.REQUEST
                    .Where(r => r.NBID == db.NAPIBETEG
                    .Where(nb => nb.HREQUID == Id_Vizsker)
                    .Select(nb => nb.NBID)
                    .FirstOrDefault()).Select(s => s.TESTID).FirstOrDefaultAsync();
                if (npid == null)
                {
                    // Esetleges kezelhető hibaállapot: nem sikerült a NapiBetegek lekérdezése
                    return null;
                }

                // A non-numeric id makes decimal.Parse throw, which the general catch turns into
                // null; an unknown patient also returns null here.
                var kerlap = await (
                    from p in db.PATIENT
                    where p.PATID == decimal.Parse(id)
                    select new
                    {
                        TB = p.TB,
                        PAZON = p.PAZON,
                        NEV = p.NEV,
                        ELONEV = p.ELONEV,
                        NEM = p.NEM,
                        SZUL_DATUM = p.SZUL_DATUM.Date,
                        SZUL_HELY = p.SZUL_HELY,
                        IRSZ = p.LAKIRSZ,
                        VAROS = p.LAKVAROS,
                        UTCA = p.LAKUTCA,
                        HSZ = p.LAKHAZSZAM,
                    })
                    .Select(s => new LabKerVizsg(s.TB, s.PAZON, s.NEV, s.ELONEV, s.NEM, s.SZUL_DATUM, s.SZUL_HELY, s.IRSZ, s.VAROS, s.UTCA, s.HSZ)).FirstOrDefaultAsync();
                if (kerlap == null) return null;


                // Left joins keep the request even without matching KEZELO, _KESZULEK, _EGYEDI,
                // BEKULDO or EGYSEG rows, but only request columns and the BEKULDO name and
                // department reach the result; a missing department shows as "OSZTÁLY?".
                var kerlap1 = await (
                    from vizs in db.VIZSKER
                    where vizs.ID_VIZSKER == Id_Vizsker

                    join kez1 in db.KEZELO on vizs.KEZ_ID_KEZELO equals kez1.ID_KEZELO into KEZELOGroup

                    from kez1 in KEZELOGroup.DefaultIfEmpty()

                    join kj in db._KESZULEK on vizs.FI_KESZULEK equals kj.KESZULEKID into KESZULEKGroup

                    from kj in KESZULEKGroup.DefaultIfEmpty()

                    join erk in db._EGYEDI on kj.FI_EGYEDI equals erk.EGYEDI into EGYEDIGROUP

                    from erk in EGYEDIGROUP.DefaultIfEmpty()

                    join kez2 in db.KEZELO on vizs.ID_KEZELO equals kez2.ID_KEZELO into KEZELO1Group

                    from kez2 in KEZELO1Group.DefaultIfEmpty()

                    join bek in db.BEKULDO on vizs.ID_BEKULDO equals bek.ID_BEKULDO into BEKULDOGroup

                    from bek in BEKULDOGroup.DefaultIfEmpty()

                    join egy in db.EGYSEG on vizs.ID_EGYSEG equals egy.ID_EGYSEG into EGYSEGGroup

                    from egy in EGYSEGGroup.DefaultIfEmpty()

                    where vizs.ID_VIZSKER == Id_Vizsker

                    orderby vizs.ID_VIZSKER

                    select new
                    {

                        EREKVSZAM = vizs.EREKVSZAM,

                        K_SORSZAM = vizs.K_SORSZ,

                        KERT_IDO = vizs.KERES_DATUM,

                        BEKULDO_TELEP = bek.NEV,

                        BEKULDO_OSZTALY = bek.OSZTALY ?? "OSZTÁLY?"

                    }).Select(s => new LabKerVizsg(s.EREKVSZAM, s.K_SORSZAM, s.KERT_IDO, s.BEKULDO_TELEP, s.BEKULDO_OSZTALY)).FirstOrDefaultAsync();
                // Only Sid and Kert_Ido are copied from the request-side record onto the patient
                // record; if the request is missing, Sid becomes "" and the time is the current
                // moment.
                if (kerlap1 == null) { kerlap.Sid = ""; kerlap.Kert_Ido = DateTime.Now; } else { kerlap.Sid = kerlap1.Sid; kerlap.Kert_Ido = kerlap1.Kert_Ido; }

                // All three KodSzotarRec arguments are the same gender name, so Nem_Ne and Nem_Fi
                // both get it; with no match they get "*" and "NEM_NEV".
                var nem = await (from n in db._NEMEK
                                 where n.ID_NEM == kerlap.Nem
                                 select new
                                 {
                                     Nemnev = n.NEV
                                 }).Select(s => new KodSzotarRec(s.Nemnev, s.Nemnev, s.Nemnev)).FirstOrDefaultAsync();
                if (nem == null) { kerlap.Nem_Ne = "*"; kerlap.Nem_Fi = "NEM_NEV"; } else { kerlap.Nem_Ne = nem.Ertek; kerlap.Nem_Fi = nem.Sortyp; }



                // One entry per request row: names come from its REQUESTS navigation, taking
                // TEST0.MEGNEVEZES, else TEST_CSOPORT0.MEGNEV, and dropping rows with neither. The
                // group found through ID_HISTORY_KERT fills the last two arguments, or "NINSCS"
                // for both when there is none.
                var Vizsgalatok = await (from vizs in db.VIZSKER
                                         join tcs0 in db.TEST_CSOPORT on vizs.ID_HISTORY_KERT equals tcs0.ID_CSOPORT into TEST_CSOPORTGroup
                                         from tcs0 in TEST_CSOPORTGroup.DefaultIfEmpty()
                                         where vizs.ID_VIZSKER == Id_Vizsker
                                         orderby vizs.ID_VIZSKER
                                        select new LabKerVizsgalatok(
                                            vizs.K_SORSZ,
                                            vizs.KERES_DATUM,
                                             vizs.REQUESTS.Select(r =>
                                                r.TEST0 != null ? r.TEST0.MEGNEVEZES :
                                                r.TEST_CSOPORT0 != null ? r.TEST_CSOPORT0.MEGNEV : null
                                            ).Where(name => name != null).ToList(),
                                            tcs0 != null ? tcs0.MEGNEV : "NINSCS", 
                                            tcs0 != null ? tcs0.MEGNEV : "NINSCS")
                                     ).ToListAsync();
                if (Vizsgalatok == null)
                {
                    // Esetleges kezelhető hibaállapot: nem sikerült a beutalo lekérdezése
                    return null;
                }
                // Joins each name list with ", ": ["A", "B"] becomes "A, B, " and the last two
                // characters are cut to give "A, B"; an empty list stays "".
                foreach (var v in Vizsgalatok)
                {
                    string v_s = "";
                    foreach (var v_i in v.Vizsgalat_I)
                    {
                        v_s += v_i + ", ";
                    }
                    if (v_s.Length >= 2)
                    {
                        v_s = v_s.Substring(0, v_s.Length - 2);
                    }
                    v.Vizsgalat_I_S = v_s;
                }

                // The left join yields a row whenever the request exists, with a null name if its
                // unit is missing, so the exception below fires only when the request itself is
                // gone and ends in the general catch with a null result.
                var Egysegnev = await (
                    from vizs in db.VIZSKER

                    join ward in db.EGYSEG on vizs.ID_EGYSEG equals ward.ID_EGYSEG into WARDGroup
                    from ward in WARDGroup.DefaultIfEmpty()

                    where vizs.ID_VIZSKER == Id_Vizsker

                    orderby vizs.ID_VIZSKER
                    select new
                    {
                        EgysegNev = ward.EGYSEGNEV
                    })
                    .Select(s => new KodSzotarRec(s.EgysegNev, s.EgysegNev, s.EgysegNev)).FirstOrDefaultAsync();
                if (Egysegnev == null) { throw new Exception("Egységnév not found."); }

                // Name of the user stored in ID_KEZELO; when the query returns nothing, a
                // KodSzotarRec1 built from "???" is passed to the model instead.
                var kezelonev = await (
                from vizs in db.VIZSKER

                join doc in db.KEZELO on vizs.ID_KEZELO equals doc.ID_KEZELO into DOCUTORGroup
                from doc in DOCUTORGroup.DefaultIfEmpty()

                where vizs.ID_VIZSKER == Id_Vizsker

                orderby vizs.ID_VIZSKER
                select new
                {
                    kezelonev = doc.KEZELONEV
                })
                .Select(s => new KodSzotarRec1(s.kezelonev)).FirstOrDefaultAsync();
                // The patient record reaching the model already carries the request number, time
                // and gender text set in the earlier steps.
                return new LabKerModel(kerlap, Vizsgalatok, Egysegnev, kezelonev??new KodSzotarRec1("???"));
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("GetLaborKeroLapAsync", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return null;
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetLaborKeroLapAsync", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return null;
            }
        }

        /// <summary>
        /// Builds the Rtg request sheet in steps like GetLaborKeroLapAsync, adding diagnoses as
        /// "name (code)" strings, the examinations from KER_IDOPONT and KER_IDOPONT_1, two _HISTORY
        /// fields and the decrypted request text. It has no REQUEST gate, so a request without
        /// tests still gets a sheet.
        /// </summary>
        public async Task<RtgKerModel?> GetRtgKeroLapAsync(string id_, decimal Id_Vizsker)
        {
            try
            {
               

                // Same patient lookup as on the Labor sheet; an unparsable id_ ends in the general
                // catch and a null result.
                var kerlap = await (
                    from p in db.PATIENT
                    where p.PATID == decimal.Parse(id_)
                    select new
                    {
                        TB = p.TB,
                        PAZON = p.PAZON,
                        NEV = p.NEV,
                        ELONEV = p.ELONEV,
                        NEM = p.NEM,
                        SZUL_DATUM = p.SZUL_DATUM.Date,
                        SZUL_HELY = p.SZUL_HELY,
                        IRSZ = p.LAKIRSZ,
                        VAROS = p.LAKVAROS,
                        UTCA = p.LAKUTCA,
                        HSZ = p.LAKHAZSZAM,
                    })
                    .Select(s => new RtgKerVizsg(s.TB, s.PAZON, s.NEV, s.ELONEV, s.NEM, s.SZUL_DATUM, s.SZUL_HELY, s.IRSZ, s.VAROS, s.UTCA, s.HSZ)).FirstOrDefaultAsync();
                if (kerlap == null) return null;


                // The sender department is passed through without a default here, so a missing
                // BEKULDO or OSZTALY leaves it null, unlike the "OSZTÁLY?" used on the Labor
                // sheet.
                var kerlap1 = await (
                    from vizs in db.VIZSKER
                    where vizs.ID_VIZSKER == Id_Vizsker

                    join kez1 in db.KEZELO on vizs.KEZ_ID_KEZELO equals kez1.ID_KEZELO into KEZELOGroup
                    from kez1 in KEZELOGroup.DefaultIfEmpty()

                    join kj in db._KESZULEK on vizs.FI_KESZULEK equals kj.KESZULEKID into KESZULEKGroup
                    from kj in KESZULEKGroup.DefaultIfEmpty()

                    join erk in db._EGYEDI on kj.FI_EGYEDI equals erk.EGYEDI into EGYEDIGROUP
                    from erk in EGYEDIGROUP.DefaultIfEmpty()

                    join kez2 in db.KEZELO on vizs.ID_KEZELO equals kez2.ID_KEZELO into KEZELO1Group
                    from kez2 in KEZELO1Group.DefaultIfEmpty()

                    join bek in db.BEKULDO on vizs.ID_BEKULDO equals bek.ID_BEKULDO into BEKULDOGroup

                    from bek in BEKULDOGroup.DefaultIfEmpty()

                    join egy in db.EGYSEG on vizs.ID_EGYSEG equals egy.ID_EGYSEG into EGYSEGGroup

                    from egy in EGYSEGGroup.DefaultIfEmpty()

                    orderby vizs.ID_VIZSKER
                    select new
                    {
                        EREKVSZAM = vizs.EREKVSZAM,

                        K_SORSZ = vizs.K_SORSZ,

                        KERT_IDO = vizs.KERES_DATUM,

                        KERTE = bek.NEV,

                        OSZTALY = bek.OSZTALY
                    }).Select(s => new RtgKerVizsg(s.EREKVSZAM, s.K_SORSZ, s.KERT_IDO, s.KERTE, s.OSZTALY)).FirstOrDefaultAsync();
                if (kerlap1 == null) { kerlap.Sid = ""; kerlap.Kert_Ido = DateTime.Now; } else { kerlap.Sid = kerlap1.Sid; kerlap.Kert_Ido = kerlap1.Kert_Ido; }

                var nem = await (from n in db._NEMEK
                                 where n.ID_NEM == kerlap.Nem
                                 select new
                                 {
                                     Nemnev = n.NEV
                                 }).Select(s => new KodSzotarRec(s.Nemnev, s.Nemnev, s.Nemnev)).FirstOrDefaultAsync();
                if (nem == null) { kerlap.Nem_Ne = "*"; kerlap.Nem_Fi = "NEM_NEV"; } else { kerlap.Nem_Ne = nem.Ertek; kerlap.Nem_Fi = nem.Sortyp; }


                // Inner joins through KER_BNO to _BNO; each diagnosis becomes BNONEV + " (" +
                // BNOKOD + ")", untrimmed, for example "Név (A00)", and a request without
                // diagnoses gives an empty list.
                var Bnokok = await (from vizs in db.VIZSKER
                                    join kbno in db.KER_BNO on vizs.ID_VIZSKER equals kbno.ID_VIZSKER
                                    join bnot in db._BNO on kbno.ID_BNO equals bnot.ID_BNO
                                    where vizs.ID_VIZSKER == Id_Vizsker
                                    orderby vizs.ID_VIZSKER
                                    select new
                                    {
                                        KerPar = bnot.BNONEV + " (" + bnot.BNOKOD + ")",
                                    })
                                                .Select(s => new RtgKerBnokVizsg(s.KerPar)).ToListAsync();
                if (Bnokok == null)
                {
                    // Esetleges kezelhető hibaállapot: nem sikerült a beutalo lekérdezése
                    return null;
                }

                // The unit name comes from a correlated subquery defaulting to "NINCS" when no
                // EGYSEG row matches, so Egysegnev is null only when the request does not exist,
                // and the exception that follows is caught into a null result.
                var Egysegnev = await ( from vizs in db.VIZSKER
                                    where vizs.ID_VIZSKER == Id_Vizsker

                                    orderby vizs.ID_VIZSKER
                                    select new
                                    {
                                        EgysegNev = db.EGYSEG.Where(e => e.ID_EGYSEG == vizs.ID_EGYSEG).Select(e => e.EGYSEGNEV).FirstOrDefault() ?? "NINCS",
                                    })
                                            .Select(s => new KodSzotarRec(s.EgysegNev, s.EgysegNev, s.EgysegNev)).FirstOrDefaultAsync();
                if (Egysegnev == null) {throw new Exception("Egységnév not found."); }

                // One entry for the request with K_SORSZ, KERES_DATUM, KIADAS_DATUM, the EGYEDI
                // codes from both KER_IDOPONT navigations and ID_HISTORY_KERT. SZAK_KOD and
                // VAR_ERK are looked up only when ID_HISTORY_KERT is above 0; a null or
                // non-positive value, or a missing _HISTORY row, gives "".
                var Vizsgalatok = await (from vizs in db.VIZSKER
                                         where vizs.ID_VIZSKER == Id_Vizsker
                                         orderby vizs.ID_VIZSKER
                                         select new RtgKertVizsg(
                                             vizs.K_SORSZ,
                                             vizs.KERES_DATUM,
                                             vizs.KIADAS_DATUM,
                                             vizs.KER_IDOPONT.Select(s => s.EGYEDI).ToList(),
                                             vizs.KER_IDOPONT_1.Select(s => s.EGYEDI).ToList(),
                                             vizs.ID_HISTORY_KERT,
                                             vizs.ID_HISTORY_KERT > 0 ? db._HISTORY.Where(h => h.ID_HISTORY == vizs.ID_HISTORY_KERT).Select(h => h.SZAK_KOD).FirstOrDefault() ?? "" : "",
                                             vizs.ID_HISTORY_KERT > 0 ? db._HISTORY.Where(h => h.ID_HISTORY == vizs.ID_HISTORY_KERT).Select(h => h.VAR_ERK).FirstOrDefault() ?? "" : ""
                                         )).ToListAsync();
                if (Vizsgalatok == null)
                {
                    // Esetleges kezelhető hibaállapot: nem sikerült a beutalo lekérdezése
                    return null;
                }
                // Vizsgalat_I is joined into Vizsgalat_I_S with ", " in the same way as on the
                // Labor sheet.
                foreach (var v in Vizsgalatok)
                {
                    string v_s = "";
                    foreach (var v_i in v.Vizsgalat_I)
                    {
                        v_s += v_i + ", ";
                    }
                    if (v_s.Length >= 2)
                    {
                        v_s = v_s.Substring(0, v_s.Length - 2);
                    }
                    v.Vizsgalat_I_S = v_s;
                }
                // Only the first KERES_SZOVEG row of the request is read, matching the single row
                // SaveRtgBeutalo keeps; with no row the text stays "".
                var kerelm_szov2 = await db.KERES_SZOVEG.Where(w => w.IF_VIZSKER == Id_Vizsker).FirstOrDefaultAsync();
                string kerelm_szov = "";
                if (kerelm_szov2 != null)
                {
                    // When SZOVEG_NEW has content it goes to As.GetDoksi with the stored CRYPT
                    // label; otherwise the SZOVEG column is passed with an empty label. A null
                    // SZOVEG_NEW makes the ?. comparison false, so it also takes the SZOVEG
                    // branch.
                    kerelm_szov = kerelm_szov2.SZOVEG_NEW?.Length > 0 ? As.GetDoksi(kerelm_szov2.SZOVEG_NEW, kerelm_szov2.CRYPT) : As.GetDoksi(kerelm_szov2.SZOVEG, "");
                }

                var kezelonev = await (
                from vizs in db.VIZSKER

                join doc in db.KEZELO on vizs.ID_KEZELO equals doc.ID_KEZELO into DOCUTORGroup
                from doc in DOCUTORGroup.DefaultIfEmpty()

                where vizs.ID_VIZSKER == Id_Vizsker

                orderby vizs.ID_VIZSKER
                select new
                {
                    kezelonev = doc.KEZELONEV
                })
                .Select(s => new KodSzotarRec1(s.kezelonev)).FirstOrDefaultAsync();

                return new RtgKerModel(kerlap, Bnokok, Vizsgalatok, Egysegnev, kerelm_szov,kezelonev??new KodSzotarRec1("???"));
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("GetRTGKeroLapAsync", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return null;
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetRTGKeroLapAsync", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return null;

            }
        }

        /// <summary>
        /// Builds the same Rtg sheet from the request id alone: the patient comes from an inner
        /// join on VIZSKER.ID_BETEG = PATIENT.PATID, so a request whose patient is missing returns
        /// null, and the examination entries are built without the _HISTORY fields.
        /// </summary>
        public async Task<RtgKerModel?> GetRtgKerolapAsync(decimal Id_Vizsker)
        {
            try
            {
                var kerlap = await (from vizs in db.VIZSKER
                                    where vizs.ID_VIZSKER == Id_Vizsker

                                    join kez1 in db.KEZELO on vizs.KEZ_ID_KEZELO equals kez1.ID_KEZELO into KEZELOGroup
                                    from kez1 in KEZELOGroup.DefaultIfEmpty()

                                    join kj in db._KESZULEK on vizs.FI_KESZULEK equals kj.KESZULEKID into KESZULEKGroup
                                    from kj in KESZULEKGroup.DefaultIfEmpty()

                                    join erk in db._EGYEDI on kj.FI_EGYEDI equals erk.EGYEDI into EGYEDIGROUP
                                    from erk in EGYEDIGROUP.DefaultIfEmpty()

                                    join kez2 in db.KEZELO on vizs.ID_KEZELO equals kez2.ID_KEZELO into KEZELO1Group
                                    from kez2 in KEZELO1Group.DefaultIfEmpty()

                                    join bek in db.BEKULDO on vizs.ID_BEKULDO equals bek.ID_BEKULDO into BEKULDOGroup
                                    from bek in BEKULDOGroup.DefaultIfEmpty()

                                    join egy in db.EGYSEG on vizs.ID_EGYSEG equals egy.ID_EGYSEG into EGYSEGGroup
                                    from egy in EGYSEGGroup.DefaultIfEmpty()

                                    join p in db.PATIENT on vizs.ID_BETEG equals p.PATID

                                    orderby vizs.ID_VIZSKER
                                    select new
                                    {
                                        TB = p.TB,

                                        PAZON = p.PAZON,

                                        NEV = p.NEV,

                                        ELONEV = p.ELONEV,

                                        NEM = p.NEM,

                                        SZUL_DATUM = p.SZUL_DATUM.Date,

                                        SZUL_HELY = p.SZUL_HELY,

                                        IRSZ = p.LAKIRSZ,

                                        VAROS = p.LAKVAROS,

                                        UTCA = p.LAKUTCA,

                                        HSZ = p.LAKHAZSZAM,

                                        EREKVSZAM = vizs.EREKVSZAM,

                                        K_SORSZAM = vizs.K_SORSZ,

                                        KERT_IDO = vizs.KERES_DATUM,

                                        KERTE = bek.NEV,

                                        OSZTALY = bek.OSZTALY
                                    }).Select(s => new RtgKerVizsg(s.TB, s.PAZON, s.NEV, s.ELONEV, s.NEM, s.SZUL_DATUM, s.SZUL_HELY, s.IRSZ, s.VAROS, s.UTCA, s.HSZ, s.EREKVSZAM, s.K_SORSZAM, s.KERT_IDO, s.KERTE, s.OSZTALY)).FirstOrDefaultAsync();
                if (kerlap == null) return null;



                var nem = await (from n in db._NEMEK
                                 where n.ID_NEM == kerlap.Nem
                                 select new
                                 {
                                     Nemnev = n.NEV
                                 }).Select(s => new KodSzotarRec(s.Nemnev, s.Nemnev, s.Nemnev)).FirstOrDefaultAsync();
                if (nem == null) { kerlap.Nem_Ne = "*"; kerlap.Nem_Fi = "NEM_NEV"; } else { kerlap.Nem_Ne = nem.Ertek; kerlap.Nem_Fi = nem.Sortyp; }


                var Bnokok = await (from vizs in db.VIZSKER
                                    join kbno in db.KER_BNO on vizs.ID_VIZSKER equals kbno.ID_VIZSKER
                                    join bnot in db._BNO on kbno.ID_BNO equals bnot.ID_BNO
                                    where vizs.ID_VIZSKER == Id_Vizsker
                                    orderby vizs.ID_VIZSKER
                                    select new
                                    {
                                        KerPar = bnot.BNONEV + " (" + bnot.BNOKOD + ")",
                                    })
                                                .Select(s => new RtgKerBnokVizsg(s.KerPar)).ToListAsync();
                if (Bnokok == null)
                {
                    // Esetleges kezelhető hibaállapot: nem sikerült a beutalo lekérdezése
                    return null;
                }

                var Egysegnev =  await (from vizs in db.VIZSKER
                                    where vizs.ID_VIZSKER == Id_Vizsker

                                    orderby vizs.ID_VIZSKER
                                    select new
                                    {
                                        EgysegNev = db.EGYSEG.Where(e => e.ID_EGYSEG == vizs.ID_EGYSEG).Select(e => e.EGYSEGNEV).FirstOrDefault() ?? "NINCS",
                                    })
                                            .Select(s => new KodSzotarRec(s.EgysegNev, s.EgysegNev, s.EgysegNev)).FirstOrDefaultAsync();
                if (Egysegnev == null) { throw new Exception("Egységnév not found."); }
                    var Vizsgalatok = await (from vizs in db.VIZSKER
                                         where vizs.ID_VIZSKER == Id_Vizsker
                                         orderby vizs.ID_VIZSKER
                                         select new RtgKertVizsg(
                                              vizs.K_SORSZ,
                                              vizs.KERES_DATUM,
                                              vizs.KIADAS_DATUM,
                                              vizs.KER_IDOPONT.Select(s => s.EGYEDI).ToList(),
                                              vizs.KER_IDOPONT_1.Select(s => s.EGYEDI).ToList()
                                         )).ToListAsync();
                if (Vizsgalatok == null)
                {
                    // Esetleges kezelhető hibaállapot: nem sikerült a beutalo lekérdezése
                    return null;
                }
                foreach (var v in Vizsgalatok)
                {
                    string v_s = "";
                    foreach (var v_i in v.Vizsgalat_I)
                    {
                        v_s += v_i + ", ";
                    }
                    if (v_s.Length >= 2)
                    {
                        v_s = v_s.Substring(0, v_s.Length - 2);
                    }
                    v.Vizsgalat_I_S = v_s;
                }
                var kerelm_szov2 = await db.KERES_SZOVEG.Where(w => w.IF_VIZSKER == Id_Vizsker).FirstOrDefaultAsync();
                string kerelm_szov = "";
                if (kerelm_szov2 != null)
                {
                    kerelm_szov = kerelm_szov2.SZOVEG_NEW?.Length > 0 ? As.GetDoksi(kerelm_szov2.SZOVEG_NEW, kerelm_szov2.CRYPT) : As.GetDoksi(kerelm_szov2.SZOVEG, "");
                }
                var kezelonev = await (
                from vizs in db.VIZSKER

                join doc in db.KEZELO on vizs.ID_KEZELO equals doc.ID_KEZELO into DOCUTORGroup
                from doc in DOCUTORGroup.DefaultIfEmpty()

                where vizs.ID_VIZSKER == Id_Vizsker

                orderby vizs.ID_VIZSKER
                select new
                {
                    kezelonev = doc.KEZELONEV
                })
                .Select(s => new KodSzotarRec1(s.kezelonev)).FirstOrDefaultAsync();
                return new RtgKerModel(kerlap, Bnokok, Vizsgalatok, Egysegnev, kerelm_szov,kezelonev??new KodSzotarRec1("???"));
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("GetRTGKeroLapAsync", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return null;
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetRTGKeroLapAsync", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return null;

            }
        }

        /// <summary>
        /// Labor sheet from the request id alone; the patient is joined through VIZSKER.ID_BETEG,
        /// so a missing patient yields null, and the REQUEST gate used by GetLaborKeroLapAsync is
        /// not applied.
        /// </summary>
        public async Task<LabKerModel?> GetLaborKerolapAsync(decimal Id_Vizsker)
        {
            try
            {
                var kerlap = await (
                    from vizs in db.VIZSKER
                    where vizs.ID_VIZSKER == Id_Vizsker

                    join kez1 in db.KEZELO on vizs.KEZ_ID_KEZELO equals kez1.ID_KEZELO into KEZELOGroup
                    from kez1 in KEZELOGroup.DefaultIfEmpty()

                    join kj in db._KESZULEK on vizs.FI_KESZULEK equals kj.KESZULEKID into KESZULEKGroup
                    from kj in KESZULEKGroup.DefaultIfEmpty()

                    join erk in db._EGYEDI on kj.FI_EGYEDI equals erk.EGYEDI into EGYEDIGROUP
                    from erk in EGYEDIGROUP.DefaultIfEmpty()

                    join kez2 in db.KEZELO on vizs.ID_KEZELO equals kez2.ID_KEZELO into KEZELO1Group
                    from kez2 in KEZELO1Group.DefaultIfEmpty()

                    join bek in db.BEKULDO on vizs.ID_BEKULDO equals bek.ID_BEKULDO into BEKULDOGroup
                    from bek in BEKULDOGroup.DefaultIfEmpty()

                    join egy in db.EGYSEG on vizs.ID_EGYSEG equals egy.ID_EGYSEG into EGYSEGGroup
                    from egy in EGYSEGGroup.DefaultIfEmpty()

                    join p in db.PATIENT on vizs.ID_BETEG equals p.PATID

                    orderby vizs.ID_VIZSKER

                                        select new
                                        {
                                            TB = p.TB,

                                            PAZON = p.PAZON,

                                            NEV = p.NEV,

                                            ELONEV = p.ELONEV,

                                            NEM = p.NEM,

                                            SZUL_DATUM = p.SZUL_DATUM.Date,

                                            SZUL_HELY = p.SZUL_HELY,

                                            IRSZ = p.LAKIRSZ,

                                            VAROS = p.LAKVAROS,

                                            UTCA = p.LAKUTCA,

                                            HSZ = p.LAKHAZSZAM,

                                            EREKVSZAM = vizs.EREKVSZAM,

                                            K_SORSZAM = vizs.K_SORSZ,

                                            KERT_IDO = vizs.KERES_DATUM,

                                            BEKULDO_TELEP = bek.NEV,

                                            BEKULDO_OSZTALY = bek.OSZTALY ?? "OSZTÁLY?"

                                        })
                    .Select(s => new LabKerVizsg(s.TB, s.PAZON, s.NEV, s.ELONEV, s.NEM, s.SZUL_DATUM, s.SZUL_HELY, s.IRSZ, s.VAROS, s.UTCA, s.HSZ, s.EREKVSZAM, s.K_SORSZAM, s.KERT_IDO, s.BEKULDO_TELEP, s.BEKULDO_OSZTALY)).FirstOrDefaultAsync();
                if (kerlap == null) return null;


                var nem = await (from n in db._NEMEK
                                 where n.ID_NEM == kerlap.Nem
                                 select new
                                 {
                                     Nemnev = n.NEV
                                 }).Select(s => new KodSzotarRec(s.Nemnev, s.Nemnev, s.Nemnev)).FirstOrDefaultAsync();
                if (nem == null) { kerlap.Nem_Ne = "*"; kerlap.Nem_Fi = "NEM_NEV"; } else { kerlap.Nem_Ne = nem.Ertek; kerlap.Nem_Fi = nem.Sortyp; }



                // The inner joins to NAPIBETEG and REQUEST give one entry per REQUEST row under
                // the request, each carrying the full name list from vizs.REQUESTS: three REQUEST
                // rows yield three entries, none yields an empty list. The last argument is the
                // group id as text rather than its name.
                var Vizsgalatok = await (from vizs in db.VIZSKER
                                         join nb in db.NAPIBETEG on new { HREQUID = vizs.ID_VIZSKER } equals new { HREQUID = nb.HREQUID }
                                         join r in db.REQUEST on nb.NBID equals r.NBID
                                         join tcs in db.TEST_CSOPORT on vizs.ID_HISTORY_KERT equals tcs.ID_CSOPORT into TEST_CSOPORTGroup
                                         from tcs in TEST_CSOPORTGroup.DefaultIfEmpty()
                                         where vizs.ID_VIZSKER == Id_Vizsker
                                         orderby vizs.ID_VIZSKER
                                         select new LabKerVizsgalatok(
                                        vizs.K_SORSZ,
                                        vizs.KERES_DATUM,
                                         vizs.REQUESTS.Select(rq =>
                                            rq.TEST0 != null ? rq.TEST0.MEGNEVEZES :
                                            rq.TEST_CSOPORT0 != null ? rq.TEST_CSOPORT0.MEGNEV : null
                                        ).Where(name => name != null).ToList(),
                                        tcs != null ? tcs.MEGNEV : "NINSCS",
                                         tcs != null ? tcs.ID_CSOPORT.ToString() : "NINSCS"
                                         )
                                     ).ToListAsync();
                if (Vizsgalatok == null)
                {
                    // Esetleges kezelhető hibaállapot: nem sikerült a beutalo lekérdezése
                    return null;
                }
                foreach (var v in Vizsgalatok)
                {
                    string v_s = "";
                    foreach (var v_i in v.Vizsgalat_I)
                    {
                        v_s += v_i + ", ";
                    }
                    if (v_s.Length >= 2)
                    {
                        v_s = v_s.Substring(0, v_s.Length - 2);
                    }
                    v.Vizsgalat_I_S = v_s;
                }

                var Egysegnev = await (
                    from vizs in db.VIZSKER

                    join ward in db.EGYSEG on vizs.ID_EGYSEG equals ward.ID_EGYSEG into WARDGroup
                    from ward in WARDGroup.DefaultIfEmpty()

                    where vizs.ID_VIZSKER == Id_Vizsker

                    orderby vizs.ID_VIZSKER
                    select new
                    {
                        EgysegNev = ward.EGYSEGNEV
                    })
                    .Select(s => new KodSzotarRec(s.EgysegNev, s.EgysegNev, s.EgysegNev)).FirstOrDefaultAsync();
                if (Egysegnev == null) { throw new Exception("Egységnév not found."); }

                var kezelonev = await (
                    from vizs in db.VIZSKER

                    join doc in db.KEZELO on vizs.ID_KEZELO equals doc.ID_KEZELO into DOCUTORGroup
                    from doc in DOCUTORGroup.DefaultIfEmpty()

                    where vizs.ID_VIZSKER == Id_Vizsker

                    orderby vizs.ID_VIZSKER
                    select new
                    {
                        kezelonev = doc.KEZELONEV
                    })
                    .Select(s => new KodSzotarRec1(s.kezelonev)).FirstOrDefaultAsync();
                return new LabKerModel(kerlap, Vizsgalatok, Egysegnev,kezelonev??new KodSzotarRec1("???"));
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("GetLaborKerolapAsync", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return null;
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetLaborKerolapAsync", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return null;
            }
        }

        /// <summary>
        /// Marks a request deleted: MINTA_OK becomes "T", the row and its children stay, and
        /// KorabbiVizskers stops listing it. Returns "" on success and "*" when the id is unknown
        /// or saving fails, after passing the failure text to As.SetPop.
        /// </summary>
        public async Task<string> DiagnDel(decimal id)
        {
            try
            {
                var save = new VIZSKER();
                // Find returns null for an unknown id, which leads to the "*" result rather than
                // an exception.
                save = db.VIZSKER.Find(id);
                if (save != null)
                {
                    save.MINTA_OK = "T";
                    As.DbLog("VIZSKER|" + save.ID_VIZSKER.ToString(), "UPDATE", Newtonsoft.Json.JsonConvert.SerializeObject(save), "DiagnDel");
                    await db.SaveChangesAsync();
                    return "";
                }
                As.SetPop("Nem sikerült a törlés!");
                return "*";
            }
            catch (Exception ex)
            {
                // Uses the async log call, and this method catches only the general Exception,
                // which also covers DbUpdateException.
                await As.LogTableInsertAsync("DiagnDel", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
                As.SetPop("Nem sikerült a törlés!");
                return "*";
            }
        }
  }
}
