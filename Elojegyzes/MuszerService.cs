/*
 * Serves the TANITA measurement workflow and builds patient data files for external equipment.
 * TanitaSave inserts a request stamped with DATUM_KERES. SaveTanitaResult later fills the measured
 * values from a comma-separated result string, and TanitaPrintData reads the row back joined
 * through HISTORY to BETEG. GetTANITAs lists the rows for a patient. The Piston and Cardiax
 * builders turn BETEG, HISTORY, EGYSEG and KEZELO data into an HL7 message or INI text, encoded as
 * base64, plus a target path read from SETUP. Most public methods catch exceptions, log them
 * through AdminService and return an empty or default value instead of throwing. The SETUP helpers
 * at the end rethrow instead.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using LinqToDB;
using LinqToDB.Common;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.Json.Serialization;

namespace Elojegyzes
{
    /// <summary>
    /// Holds no state beyond the injected context and AdminService. Every method works through the
    /// same EloDbContext, so a SaveChanges in one method also commits any other pending changes
    /// that this context tracks.
    /// </summary>
    public class MuszerService
    {
        /// <summary>
        /// Shared by every query and save in the class. EF Core contexts are not thread-safe, so
        /// one instance must not serve parallel calls.
        /// </summary>
        private readonly EloDbContext db;
        /// <summary>
        /// Used for error logging (LogTableInsert, Log), for the current user passed to the log
        /// (GetKezelo) and for the failure message of TanitaSave (Cc).
        /// </summary>
        private readonly AdminService As;
        
        /// <summary>
        /// Both dependencies are stored without null checks. A null argument only fails later, at
        /// the first call that uses it.
        /// </summary>
        public MuszerService(EloDbContext db, AdminService As)
        {
            this.db = db;
            this.As = As;
        }

        /// <summary>
        /// The inner join on FI_HISTORY = ID_HISTORY is the only source of the patient id. TANITA
        /// rows without a matching HISTORY row are therefore never returned. The filter,
        /// re-projection and sort are composed onto the same IQueryable and run as one query at
        /// ToList. On failure the result is an empty list, the same as for a patient with no
        /// measurements.
        /// </summary>
        public List<TanitaVizsgDto> GetTANITAs(Decimal Id_Beteg)
        {
            try
            {
                var query = db.TANITA
                .Join(
                    db.HISTORY,
                    t => t.FI_HISTORY,
                    h => h.ID_HISTORY,
                    (t, h) => new TanitaVizsgDto
                    {
                        idBeteg = h.FI_BETEG
                        ,
                        idTanita = t.ID_TANITA
                        ,
                        rogzitve = t.DATUM_KERES
                        ,
                        kezd = t.DATUM_KEZD
                        ,
                        vege = t.DATUM_VEGE
                        ,
                    });
                // Copies the same five fields again and sorts by request time, newest first.
                return query.Where(x => x.idBeteg == Id_Beteg).Select(s => new TanitaVizsgDto
                {
                    rogzitve = s.rogzitve
                        ,
                    kezd = s.kezd
                        ,
                    vege = s.vege
                        ,
                    idBeteg = s.idBeteg
                        ,
                    idTanita = s.idTanita
                        ,
                }).OrderByDescending(d => d.rogzitve).ToList();

            }
            catch (DbUpdateException ex)
            {
                // The inner exception is preferred because provider errors usually carry the
                // database message there. DbUpdateException is raised by SaveChanges, so in this
                // read-only method the general catch below is the one expected to run.
                As.LogTableInsert("GetTANITAs", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<TanitaVizsgDto>();
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetTANITAs", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<TanitaVizsgDto>();
            }
        }

        public List<SelectListItem> GetAUTOMATAs()
        {
            try
            {
                var selectList = new List<SelectListItem>();

                // LIKE with "Tanita%" is a prefix match on AZON, and ARCHIV "N" keeps only
                // non-archived rows. Case sensitivity of the match follows the database collation.
                var autom = db.AUTOMATA.Where(a => EF.Functions.Like(a.AZON, "Tanita%") && a.ARCHIV == "N").ToList();
                for (int i = 0; i < autom.Count; i++)
                {
                    // Value and Text are both the trimmed AZON, so padding stored in the column
                    // never reaches the dropdown.
                    selectList.Add(new SelectListItem
                    {
                        Value = autom[i].AZON.Trim(),
                        Text = autom[i].AZON.Trim()
                    });
                }

                return selectList;
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("GetAUTOMATAs", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<SelectListItem>();
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetAUTOMATAs", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<SelectListItem>();
            }
        }

        /// <summary>
        /// Looks the row up by primary key and removes it. An unknown id does nothing. Both success
        /// and failure return nothing, so the caller gets no signal either way.
        /// </summary>
        public void TanitaDel(decimal idTanita)
        {
            try
            {
                var t = db.TANITA.Where(t => t.ID_TANITA == idTanita).FirstOrDefault();
                if (t != null)
                {
                    db.TANITA.Remove(t);
                    // Issues the DELETE immediately. If this throws, the entity stays marked as
                    // Deleted in the shared context.
                    db.SaveChanges();
                }

            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("TanitaDel", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("TanitaDel", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
        }

        /// <summary>
        /// Inserts a new TANITA row. Returns an empty string on success and the As.Cc text on any
        /// exception, so callers test the string to tell the two apart.
        /// </summary>
        public string TanitaSave(TANITA t)
        {
            try
            {
                // Overwrites whatever request time the caller set, using local server time.
                t.DATUM_KERES = DateTime.Now;
                db.TANITA.Add(t);
                // If SaveChanges throws, t stays tracked as Added in the shared context, so a
                // later SaveChanges on the same context would try to insert it again.
                db.SaveChanges();
                return "";
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("TanitaSave", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("TanitaSave", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }

            // Reached only after one of the catch blocks has logged the error.
            return As.Cc("Nem sikerült a mentés.");
        }

        /// <summary>
        /// Maps a HISTORY id to its patient id. Returns 0 both when no HISTORY row matches, because
        /// FirstOrDefault yields the default decimal, and when the query fails.
        /// </summary>
        public decimal History2Beteg(decimal fI_HISTORY)
        {
            decimal idBeteg = 0;

            try
            {
                idBeteg = db.HISTORY
                .Where(h => h.ID_HISTORY == fI_HISTORY)
                .Select(s => s.FI_BETEG).FirstOrDefault();
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("History2Beteg", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("History2Beteg", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }

            return idBeteg;
        }

        /// <summary>
        /// Two inner joins go from TANITA through HISTORY to BETEG. A measurement whose history or
        /// patient row is missing yields null, the same as an unknown id or a query error.
        /// </summary>
        public TanitaPrintDto TanitaPrintData(decimal idTanita)
        {
            try
            {
                var query = db.TANITA
                .Join(
                    db.HISTORY,
                    t => t.FI_HISTORY,
                    h => h.ID_HISTORY,
                    (t, h) => new { t, h }
                )
                .Join(
                    db.BETEG,
                    th => th.h.FI_BETEG,
                    b => b.ID_BETEG,
                    (th, b) => new TanitaPrintDto
                    {
                        idBeteg = th.h.FI_BETEG
                        ,
                        ID_TANITA = th.t.ID_TANITA
                        ,
                        betegNev = b.BETEGNEV
                        ,
                        taj = b.TAJ
                        ,
                        szuldat = b.SZULDAT
                        ,
                        irsz = ""
                        ,
                        telepules = b.VAROS
                        ,
                        cim = b.CIM
                        ,
                        betegNeme = b.BETEGNEME
                        ,
                        RUHA_SULYA = th.t.RUHA_SULYA == null ? 0 : th.t.RUHA_SULYA,
                        TEST_TIPUS = th.t.TEST_TIPUS,
                        testTipusNev = th.t.TEST_TIPUS == 2 ? "Élsportoló" : "Normál",
                        MAGASSAG = th.t.MAGASSAG,
                        KORA = th.t.KORA,
                        TARGET_BF = th.t.TARGET_BF,
                        DATUM_KERES = th.t.DATUM_KERES,
                        DATUM_KEZD = th.t.DATUM_KEZD,
                        DATUM_VEGE = th.t.DATUM_VEGE,
                        ERROR_CODE = th.t.ERROR_CODE,
                        WEIGHT = th.t.WEIGHT,
                        BODY_FAT_PERCENT = th.t.BODY_FAT_PERCENT,
                        FAT_MASS = th.t.FAT_MASS,
                        FAT_FREE_MASS = th.t.FAT_FREE_MASS,
                        BODY_WATER_MASS = th.t.BODY_WATER_MASS,
                        BMI = th.t.BMI,
                        BMR = th.t.BMR,
                        WHOLE_BODY_IMP = th.t.WHOLE_BODY_IMP,
                        RIGHT_LEG_IMP = th.t.RIGHT_LEG_IMP,
                        LEFT_LEG_IMP = th.t.LEFT_LEG_IMP,
                        RIGHT_ARM_IMP = th.t.RIGHT_ARM_IMP,
                        LEFT_ARM_IMP = th.t.LEFT_ARM_IMP,
                        RL_BODY_FAT_PERCENT = th.t.RL_BODY_FAT_PERCENT,
                        RL_FAT_MASS = th.t.RL_FAT_MASS,
                        RL_FAT_FREE_MASS = th.t.RL_FAT_FREE_MASS,
                        RL_PREDICTED_MUSCLE_MASS = th.t.RL_PREDICTED_MUSCLE_MASS,
                        LL_BODY_FAT_PERCENT = th.t.LL_BODY_FAT_PERCENT,
                        LL_FAT_MASS = th.t.LL_FAT_MASS,
                        LL_FAT_FREE_MASS = th.t.LL_FAT_FREE_MASS,
                        LL_PREDICTED_MUSCLE_MASS = th.t.LL_PREDICTED_MUSCLE_MASS,
                        RA_BODY_FAT_PERCENT = th.t.RA_BODY_FAT_PERCENT,
                        RA_FAT_MASS = th.t.RA_FAT_MASS,
                        RA_FAT_FREE_MASS = th.t.RA_FAT_FREE_MASS,
                        RA_PREDICTED_MUSCLE_MASS = th.t.RA_PREDICTED_MUSCLE_MASS,
                        LA_BODY_FAT_PERCENT = th.t.LA_BODY_FAT_PERCENT,
                        LA_FAT_MASS = th.t.LA_FAT_MASS,
                        LA_FAT_FREE_MASS = th.t.LA_FAT_FREE_MASS,
                        LA_PREDICTED_MUSCLE_MASS = th.t.LA_PREDICTED_MUSCLE_MASS,
                        TRUNK_BODY_FAT_PERCENT = th.t.TRUNK_BODY_FAT_PERCENT,
                        TRUNK_FAT_MASS = th.t.TRUNK_FAT_MASS,
                        TRUNK_FAT_FREE_MASS = th.t.TRUNK_FAT_FREE_MASS,
                        TRUNK_PREDICTED_MUSCLE_MASS = th.t.TRUNK_PREDICTED_MUSCLE_MASS,
                    }
                );
                // The id filter is applied after the projection, but EF still translates it into
                // the SQL WHERE clause. FirstOrDefault returns null when nothing matches.
                return query.Where(x => x.ID_TANITA == idTanita).FirstOrDefault();
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("TanitaPrintData", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("TanitaPrintData", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// Returns serial-port settings for the device whose AZON equals the argument exactly.
        /// PORT, BAUD, DATABIT and STOPBIT are converted with Convert.ToInt32 and PAR is passed
        /// unchanged. Returns null when no row matches or when a conversion or the query throws.
        /// </summary>
        public AutomataParam? GetAutomataParam(string automata)
        {
            try
            {
                return db.AUTOMATA.Where(w => w.AZON == automata).Select(a => new AutomataParam
                {
                    Port = Convert.ToInt32(a.PORT),
                    Baud = Convert.ToInt32(a.BAUD),
                    DataBits = Convert.ToInt32(a.DATABIT),
                    StopBits = Convert.ToInt32(a.STOPBIT),
                    Parity = a.PAR
                }).FirstOrDefault();
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("GetAutomataParam", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetAutomataParam", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// Fills the result columns of an existing TANITA row from one comma-separated line. A null
        /// eredmeny throws NullReferenceException before the try, so that exception reaches the
        /// caller. A line with fewer than 38 fields is ignored without logging.
        /// </summary>
        public void SaveTanitaResult(Decimal idTanita, String eredmeny)
        {
            // Removes every CR and LF, not only trailing ones, so a break inside the text joins
            // its neighbours. For example, "1,2\r\n" becomes "1,2".
            eredmeny = eredmeny.Replace("\r", "").Replace("\n", "").Trim();
            String[] arr = eredmeny.Split(",");
            // Guarantees that arr[37], the last index read, exists. For example, 38 fields need 37
            // commas. Extra fields beyond that are ignored.
            if (arr.Length >= 38)
            {
                try
                {
                    // No matching row means nothing is written and nothing is logged.
                    var t = db.TANITA.Where(t => t.ID_TANITA == idTanita).FirstOrDefault();
                    if (t != null)
                    {
                        // Start and end both get the time of saving, because the whole result
                        // arrives at once.
                        t.DATUM_KEZD = DateTime.Now;
                        t.DATUM_VEGE = DateTime.Now;
                        // Field positions are fixed: indexes 0 to 4 and 10 are skipped, and 5 to
                        // 37 map in order to the columns below. Convert.ToDecimal parses using the
                        // invariant culture, so a dot is the decimal separator. Any field that fails to parse throws before
                        // SaveChanges, so the catch below logs it and this call writes nothing.
                        t.WEIGHT = Convert.ToDecimal(arr[5], System.Globalization.CultureInfo.InvariantCulture);
                        t.BODY_FAT_PERCENT = Convert.ToDecimal(arr[6], System.Globalization.CultureInfo.InvariantCulture);
                        t.FAT_MASS = Convert.ToDecimal(arr[7], System.Globalization.CultureInfo.InvariantCulture);
                        t.FAT_FREE_MASS = Convert.ToDecimal(arr[8], System.Globalization.CultureInfo.InvariantCulture);
                        t.BODY_WATER_MASS = Convert.ToDecimal(arr[9], System.Globalization.CultureInfo.InvariantCulture);
                        t.BMI = Convert.ToDecimal(arr[11], System.Globalization.CultureInfo.InvariantCulture);
                        t.BMR = Convert.ToDecimal(arr[12], System.Globalization.CultureInfo.InvariantCulture);
                        t.WHOLE_BODY_IMP = Convert.ToDecimal(arr[13], System.Globalization.CultureInfo.InvariantCulture);
                        t.RIGHT_LEG_IMP = Convert.ToDecimal(arr[14], System.Globalization.CultureInfo.InvariantCulture);
                        t.LEFT_LEG_IMP = Convert.ToDecimal(arr[15], System.Globalization.CultureInfo.InvariantCulture);
                        t.RIGHT_ARM_IMP = Convert.ToDecimal(arr[16], System.Globalization.CultureInfo.InvariantCulture);
                        t.LEFT_ARM_IMP = Convert.ToDecimal(arr[17], System.Globalization.CultureInfo.InvariantCulture);
                        t.RL_BODY_FAT_PERCENT = Convert.ToDecimal(arr[18], System.Globalization.CultureInfo.InvariantCulture);
                        t.RL_FAT_MASS = Convert.ToDecimal(arr[19], System.Globalization.CultureInfo.InvariantCulture);
                        t.RL_FAT_FREE_MASS = Convert.ToDecimal(arr[20], System.Globalization.CultureInfo.InvariantCulture);
                        t.RL_PREDICTED_MUSCLE_MASS = Convert.ToDecimal(arr[21], System.Globalization.CultureInfo.InvariantCulture);
                        t.LL_BODY_FAT_PERCENT = Convert.ToDecimal(arr[22], System.Globalization.CultureInfo.InvariantCulture);
                        t.LL_FAT_MASS = Convert.ToDecimal(arr[23], System.Globalization.CultureInfo.InvariantCulture);
                        t.LL_FAT_FREE_MASS = Convert.ToDecimal(arr[24], System.Globalization.CultureInfo.InvariantCulture);
                        t.LL_PREDICTED_MUSCLE_MASS = Convert.ToDecimal(arr[25], System.Globalization.CultureInfo.InvariantCulture);
                        t.RA_BODY_FAT_PERCENT = Convert.ToDecimal(arr[26], System.Globalization.CultureInfo.InvariantCulture);
                        t.RA_FAT_MASS = Convert.ToDecimal(arr[27], System.Globalization.CultureInfo.InvariantCulture);
                        t.RA_FAT_FREE_MASS = Convert.ToDecimal(arr[28], System.Globalization.CultureInfo.InvariantCulture);
                        t.RA_PREDICTED_MUSCLE_MASS = Convert.ToDecimal(arr[29], System.Globalization.CultureInfo.InvariantCulture);
                        t.LA_BODY_FAT_PERCENT = Convert.ToDecimal(arr[30], System.Globalization.CultureInfo.InvariantCulture);
                        t.LA_FAT_MASS = Convert.ToDecimal(arr[31], System.Globalization.CultureInfo.InvariantCulture);
                        t.LA_FAT_FREE_MASS = Convert.ToDecimal(arr[32], System.Globalization.CultureInfo.InvariantCulture);
                        t.LA_PREDICTED_MUSCLE_MASS = Convert.ToDecimal(arr[33], System.Globalization.CultureInfo.InvariantCulture);
                        t.TRUNK_BODY_FAT_PERCENT = Convert.ToDecimal(arr[34], System.Globalization.CultureInfo.InvariantCulture);
                        t.TRUNK_FAT_MASS = Convert.ToDecimal(arr[35], System.Globalization.CultureInfo.InvariantCulture);
                        t.TRUNK_FAT_FREE_MASS = Convert.ToDecimal(arr[36], System.Globalization.CultureInfo.InvariantCulture);
                        t.TRUNK_PREDICTED_MUSCLE_MASS = Convert.ToDecimal(arr[37], System.Globalization.CultureInfo.InvariantCulture);
                        // One SaveChanges writes all parsed columns together.
                        db.SaveChanges();
                    }
                }
                catch (DbUpdateException ex)
                {
                    As.LogTableInsert("SaveTanitaResult", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                }
                catch (Exception ex)
                {
                    As.LogTableInsert("SaveTanitaResult", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                }
            }
        }

        /// <summary>
        /// Builds an HL7 v2.3.1 ORM^O01 order for the patient with MSH, PID, two OBX, ORC and OBR
        /// segments, and returns it base64-encoded. The target path comes from SETUP. If the
        /// patient is not found, file stays empty but path is still filled. On an exception the
        /// partly filled result is returned.
        /// </summary>
        public Models.PistonTorzsadatDto GetPistonTorzsadat(PistonTorzsadatRequest req)
        {
            Models.PistonTorzsadatDto ret = new Models.PistonTorzsadatDto();
            ret.file = "";
            // The 14-digit timestamp serves both as MSH-7 message time and as MSH-10 control id.
            // curDate8 holds only the 8-digit day, used as the OBX observation date.
            var curDate = DateTime.Now.ToString("yyyyMMddHHmmss");
            var curDate8 = DateTime.Now.ToString("yyyyMMdd");
            // Placed in OBR-4 with the Ergospirometry text and the CPT-4 coding system name.
            var cpt4 = "94013";
            try
            {
                var query = db.BETEG
                .Where(b => b.ID_BETEG == req.idBeteg)
                .Select(s => new
                {
                    betegnev = s.BETEGNEV,
                    szuldat = s.SZULDAT,
                    betegneme = s.BETEGNEME
                }).FirstOrDefault();

                if (query != null)
                {
                    var neme = "M";
                    // BETEGNEME "1" maps to HL7 sex "M". Any other value, including null, maps to
                    // "F".
                    neme = (query.betegneme == "1") ? "M" : "F";
                    String hl7 = "";
                    // Segments are separated with Environment.NewLine, so the terminator is CRLF
                    // on Windows and LF on other platforms.
                    hl7 = "MSH|^~\\&|PXP||||" + curDate + "||ORM^O01|" + curDate + "|P|2.3.1|||NE|AL|HUN|" + Environment.NewLine;
                    // PID-3 holds the internal patient id, PID-5 the name with empty name
                    // components, and PID-7 the birth date as yyyyMMdd.
                    hl7 = hl7 + "PID||000001|" + req.idBeteg.ToString() + "||" + query.betegnev + "^^^^^||" + query.szuldat.ToString("yyyyMMdd") + "|" + neme + "||||||||||||||||||" + Environment.NewLine;
                    // A null magassag or suly leaves the OBX-5 value empty, because concatenating
                    // null adds nothing.
                    hl7 = hl7 + "OBX|2|NM|8308-9^Height^LN||" + req.magassag?.ToString() + "|cm|||||F|||" + curDate8 + Environment.NewLine;
                    hl7 = hl7 + "OBX|3|NM|8350-1^Weight^LN||" + req.suly?.ToString() + "|kg|||||F|||" + curDate8 + Environment.NewLine;
                    hl7 = hl7 + "ORC|NW|00001^PXP2HIS|" + Environment.NewLine;
                    hl7 = hl7 + "OBR|1|00001^PXP2HIS||" + cpt4 + "^Ergospirometry^CPT-4|" + Environment.NewLine;
                    // Encoding.ASCII replaces every non-ASCII character with '?', so accented
                    // letters in the name do not survive.
                    ret.file = System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(hl7));
                }
                // Empty when the SETUP key is missing. If the lookup throws, path stays unset and
                // the catch below runs.
                ret.path = getSetupParamaterString("PISTON_keres_path");
                return ret;
            }
            catch (Exception ex)
            {
                // Logs only ex.Message, through As.Log rather than LogTableInsert. The three
                // builders in this class all log under the label "GetPistonWorklist".
                As.Log("GetPistonWorklist", ex.Message, As.GetKezelo());
            }
            return ret;
        }

        /// <summary>
        /// Builds INI text with [Patient], [Institute], [Files] and [Record] sections, encoded with
        /// code page 1250 and base64, plus a path from SETUP. A null weight or height is replaced
        /// by "0" on the request object itself, so the caller sees the change.
        /// </summary>
        public Models.PistonTorzsadatDto GetCardiax1Torzsadat(PistonTorzsadatRequest req)
        {
            Models.PistonTorzsadatDto ret = new Models.PistonTorzsadatDto();
            ret.file = "";
            if (req.suly == null)
                req.suly = "0";
            if (req.magassag == null)
                req.magassag = "0";
            try
            {
                var query = db.BETEG
                .Where(b => b.ID_BETEG == req.idBeteg)
                .Select(s => new
                {
                    betegnev = s.BETEGNEV,
                    szuldat = s.SZULDAT,
                    betegneme = s.BETEGNEME,
                    taj = s.TAJ
                }).FirstOrDefault();

                // Takes the doctor from KEZELO through HISTORY.FI_KEZELOORVOS and the unit from
                // EGYSEG through HISTORY.FI_EGYSEG. If either join misses, queryBeteg is null.
                var queryBeteg = db.HISTORY.Where(h => h.ID_HISTORY == req.idEsem)
                    .Join(
                        db.EGYSEG,
                        h => h.FI_EGYSEG,
                        e => e.ID_EGYSEG,
                        (h, e) => new { h, e }
                    )
                    .Join(
                        db.KEZELO,
                        he => he.h.FI_KEZELOORVOS,
                        k => k.ID_KEZELO,
                        (he, k) => new
                        {
                            btokod = k.BELEPOKOD,
                            kezelonev = k.KEZELONEV,
                            btsokod = he.e.BELSOKOD,
                            egysegnev = he.e.EGYSEGNEV,
                        }).Select(s => new
                        {
                            btokod = s.btokod,
                            kezelonev = s.kezelonev,
                            btsokod = s.btsokod,
                            egysegnev = s.egysegnev,
                        }).FirstOrDefault();

                // Without a patient row no INI is built, and only the path is returned.
                if (query != null)
                {
                    String ini = "";
                    ini = ini + "[Patient]" + Environment.NewLine;
                    ini = ini + "Readonly=0" + Environment.NewLine;
                    ini = ini + "Name=" + query.betegnev + Environment.NewLine;
                    ini = ini + "Id=" + query.taj + Environment.NewLine;
                    // Writes the raw BETEGNEME value, unlike the M/F mapping of the HL7 builder.
                    ini = ini + "Sex=" + query.betegneme + Environment.NewLine;
                    // Left-pads to four characters and keeps the last four. For example, "75"
                    // becomes "000075" and then "0075", "" becomes "0000", and "12345" becomes
                    // "2345", losing its first digit.
                    ini = ini + "Weight=" + ("0000" + req.suly.ToString()).Substring(("0000" + req.suly.ToString()).Length - 4, 4) + Environment.NewLine;
                    ini = ini + "Height=" + ("0000" + req.magassag.ToString()).Substring(("0000" + req.magassag.ToString()).Length - 4, 4) + Environment.NewLine;
                    ini = ini + "Dateform=ymd" + Environment.NewLine;
                    // With the invariant culture the "/" in the format stays a literal slash
                    // instead of the current culture's date separator.
                    ini = ini + "Born=" + query.szuldat.ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture) + Environment.NewLine;
                    ini = ini + "Diagn=" + Environment.NewLine;
                    // When queryBeteg is null both parts are empty, and the line becomes "Doctor=
                    // " with a single space. The same applies to Inst below.
                    ini = ini + "Doctor=" + queryBeteg?.btokod + " " + queryBeteg?.kezelonev + Environment.NewLine;
                    ini = ini + "OEM=0" + Environment.NewLine;
                    ini = ini + "[Institute]" + Environment.NewLine;
                    ini = ini + "Inst=" + queryBeteg?.btsokod + " " + queryBeteg?.egysegnev + Environment.NewLine;
                    ini = ini + "[Files]" + Environment.NewLine;
                    ini = ini + "[Record] " + Environment.NewLine;
                    // Record time is local server time, formatted as yyyy/MM/dd HH:mm.
                    ini = ini + "Date=" + DateTime.Now.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.InvariantCulture) + Environment.NewLine;

                    // Windows code page 1250 keeps Central European accented letters that ASCII
                    // would turn into '?'.
                    ret.file = System.Convert.ToBase64String(System.Text.Encoding.GetEncoding(1250).GetBytes(ini));
                }
                ret.path = getSetupParamaterString("Cardiax ini file path helye");
                return ret;
            }
            catch (Exception ex)
            {
                As.Log("GetPistonWorklist", ex.Message, As.GetKezelo());
            }
            return ret;
        }

        /// <summary>
        /// Produces the same INI content as GetCardiax1Torzsadat. Only the encoding (ASCII) and the
        /// SETUP key for the path differ.
        /// </summary>
        public Models.PistonTorzsadatDto GetCardiax2Torzsadat(PistonTorzsadatRequest req)
        {
            Models.PistonTorzsadatDto ret = new Models.PistonTorzsadatDto();
            ret.file = "";
            if (req.suly == null)
                req.suly = "0";
            if (req.magassag == null)
                req.magassag = "0";
            try
            {
                var query = db.BETEG
                .Where(b => b.ID_BETEG == req.idBeteg)
                .Select(s => new
                {
                    betegnev = s.BETEGNEV,
                    szuldat = s.SZULDAT,
                    betegneme = s.BETEGNEME,
                    taj = s.TAJ
                }).FirstOrDefault();

                var queryBeteg = db.HISTORY.Where(h => h.ID_HISTORY == req.idEsem)
                    .Join(
                        db.EGYSEG,
                        h => h.FI_EGYSEG,
                        e => e.ID_EGYSEG,
                        (h, e) => new { h, e }
                    )
                    .Join(
                        db.KEZELO,
                        he => he.h.FI_KEZELOORVOS,
                        k => k.ID_KEZELO,
                        (he, k) => new
                        {
                            btokod = k.BELEPOKOD,
                            kezelonev = k.KEZELONEV,
                            btsokod = he.e.BELSOKOD,
                            egysegnev = he.e.EGYSEGNEV,
                        }).Select(s => new
                        {
                            btokod = s.btokod,
                            kezelonev = s.kezelonev,
                            btsokod = s.btsokod,
                            egysegnev = s.egysegnev,
                        }).FirstOrDefault();

                if (query != null)
                {
                    String ini = "";
                    ini = ini + "[Patient]" + Environment.NewLine;
                    ini = ini + "Readonly=0" + Environment.NewLine;
                    ini = ini + "Name=" + query.betegnev + Environment.NewLine;
                    ini = ini + "Id=" + query.taj + Environment.NewLine;
                    ini = ini + "Sex=" + query.betegneme + Environment.NewLine;
                    ini = ini + "Weight=" + ("0000" + req.suly.ToString()).Substring(("0000" + req.suly.ToString()).Length - 4, 4) + Environment.NewLine;
                    ini = ini + "Height=" + ("0000" + req.magassag.ToString()).Substring(("0000" + req.magassag.ToString()).Length - 4, 4) + Environment.NewLine;
                    ini = ini + "Dateform=ymd" + Environment.NewLine;
                    ini = ini + "Born=" + query.szuldat.ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture) + Environment.NewLine;
                    ini = ini + "Diagn=" + Environment.NewLine;
                    ini = ini + "Doctor=" + queryBeteg?.btokod + " " + queryBeteg?.kezelonev + Environment.NewLine;
                    ini = ini + "OEM=0" + Environment.NewLine;
                    ini = ini + "[Institute]" + Environment.NewLine;
                    ini = ini + "Inst=" + queryBeteg?.btsokod + " " + queryBeteg?.egysegnev + Environment.NewLine;
                    ini = ini + "[Files]" + Environment.NewLine;
                    ini = ini + "[Record] " + Environment.NewLine;
                    ini = ini + "Date=" + DateTime.Now.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.InvariantCulture) + Environment.NewLine;

                    // ASCII turns accented letters in the name, doctor and unit into '?'.
                    ret.file = System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(ini));
                }
                // Path is read under this SETUP key, and is empty when the key is missing.
                ret.path = getSetupParamaterString("EKG G70 ini file path helye");
                return ret;
            }
            catch (Exception ex)
            {
                As.Log("GetPistonWorklist", ex.Message, As.GetKezelo());
            }
            return ret;
        }
        /// <summary>
        /// Returns C_ERTEK of the SETUP row with this ID as stored, or an empty string when no row
        /// exists. Errors are rethrown, so they land in the caller's catch.
        /// </summary>
        public string getSetupParamaterString(string paramName)
        {
            string ret = "";
            try
            {
                var setup = db.SETUP.Where(s => s.ID == paramName).FirstOrDefault();
                if (setup != null)
                    ret = setup.C_ERTEK;

            }
            catch (Exception)
            {
                throw;
            }
            return ret;
        }

        /// <summary>
        /// Returns N_ERTEK of the SETUP row with this ID, or 0 when no row exists. Errors are
        /// rethrown to the caller.
        /// </summary>
        public decimal getSetupParamaterNumeric(string paramName)
        {
            decimal? ret = 0;
            try
            {
                var setup = db.SETUP.Where(s => s.ID == paramName).FirstOrDefault();
                if (setup != null)
                    ret = setup.N_ERTEK;

            }
            catch (Exception)
            {
                throw;
            }
            // The cast throws InvalidOperationException when ret holds null, which can only come
            // from N_ERTEK.
            return (decimal)ret;
        }

        /// <summary>
        /// Returns T_ERTEK of the SETUP row with this ID, or an empty string when no row exists.
        /// Errors are rethrown like in the other two lookups.
        /// </summary>
        public string getSetupParamaterText(string paramName)
        {
            string ret = "";
            try
            {
                var setup = db.SETUP.Where(s => s.ID == paramName).FirstOrDefault();
                if (setup != null)
                    ret = setup.T_ERTEK;

            }
            catch (Exception)
            {
                throw;
            }
            return ret;
        }
    }



}
