/*
 * Reads and writes BETEG records and related rows through one Entity Framework Core context, with
 * help from the services passed to the constructor. Save methods copy an incoming record onto an
 * entity, which is found by key or built new when the key is 0. They then write an audit entry
 * through the admin service's DbLog, call SaveChanges, and on failure log the error with
 * LogTableInsert and return 0, null or a message. Read methods project query rows into record
 * types and return null when the query throws. New BETEG records go either to BETEG or, when the
 * hash separation setup flag is "I", through a transaction that splits them into a GDPR_BETEG key
 * row, a SZEMELY row and a pair of SHA1 hashes linking the two.
 */
using Elojegyzes.Bll;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace Elojegyzes
{
    /// <summary>
    /// The class keeps no state beyond the injected context and services, so every method shares
    /// one change tracker: an entity tracked by one call is also written by any later SaveChanges
    /// on the same context.
    /// </summary>
    public class BetegService
    {
        public readonly UserService us;
        private readonly EloDbContext Db ;
        /// <summary>
        /// As supplies setup values (F_setup), auditing (DbLog), error logging (LogTableInsert),
        /// the current operator (GetKezelo), popups (SetPop) and message formatting (Cc) to every
        /// method here.
        /// </summary>
        private readonly AdminService As;
        /// <summary>
        /// Only PrevEsemenyData uses es, to fetch the BETEG header data for an event view.
        /// </summary>
        private readonly ElojegyzesService es;
        public BetegService(EloDbContext Db, UserService userService, AdminService As, ElojegyzesService es)
        {
            this.Db = Db;
            this.us = userService;
            this.As = As;
            this.es = es;   
        }

        /// <summary>
        /// Returns true when at least one BETEG row has exactly this TAJ. The argument is compared
        /// as given, but the save method strips spaces before storing, so "123 456 789" will not
        /// match a stored "123456789" unless the caller strips spaces too.
        /// </summary>
        public bool TAJ_Ellenor(string TAJ)
        {
            if (Db.BETEG.Any(w => w.TAJ==TAJ)) { 
                return true;
            }
            return false;
        }


        /// <summary>
        /// Saves a BETEG record and returns its key, or 0 after a popup when saving fails.
        /// Id_Kezelo is written to both FI_FELVIVO and FI_KEZELO on every save, edits included.
        /// </summary>
        public decimal BetegModositSave(BetegTorzsAdatRec s, decimal Id_Kezelo)
        {
            // The hash branch runs only for a new record (ID_BETEG 0) and only when the setup
            // value is exactly "I"; edits always fall through to the plain BETEG update below.
            if (As.F_setup("Adatbázis szétválasztása (hash)")=="I" && s.ID_BETEG==(decimal)0)
            {
                // The GDPR_BETEG save, the SZEMELY save and the raw GDPR insert share this
                // transaction, so a failure at any of them undoes the rows already written.
                using (var transaction = Db.Database.BeginTransaction())
                {

                    try
                    {
                        Guid newGuid = Guid.NewGuid();

                        string key = "<GDPR_HASH_KEY>"; // a 32 karakteres kulcs, ezzel lehet felteni és belőle leolvasni

                        // Saved first and on its own, so the database assigns GBETEG.ID_BETEG,
                        // which both the BHASH input and the return value need.
                        GDPR_BETEG GBETEG = new GDPR_BETEG();
                        Db.GDPR_BETEG.Add(GBETEG);
                        Db.SaveChanges();

                        SZEMELY ujSzemely = new SZEMELY();
                        
                        // Blanks are removed before storing, e.g. "123 456 789" becomes
                        // "123456789".
                        ujSzemely.TAJ = s.TAJ.Replace(" ", "");
                        ujSzemely.BETEGNEME = s.BETEGNEME;
                        ujSzemely.BETEGNEV = s.BETEGNEV;
                        ujSzemely.FI_FELVIVO = Id_Kezelo;
                        ujSzemely.FI_KEZELO = Id_Kezelo;
                        ujSzemely.MODDATUM = DateTime.Now;
                        ujSzemely.FI_IRSZ= s.FI_IRSZ;
                        ujSzemely.FI_CSALALL= s.FI_CSALALL;
                        ujSzemely.FI_ORSZAG= s.FI_ORSZAG;
                        ujSzemely.FI_FEOR= s.FI_FEOR;
                        ujSzemely.FI_VERCSOP= s.FI_VERCSOP;
                        ujSzemely.LEANYNEV= s.LEANYNEV;
                        ujSzemely.VAROS= s.VAROS;

                        ujSzemely.ANYJANEV = s.ANYJANEV;
                        ujSzemely.SZULDAT = s.SZULDAT;
                        ujSzemely.MUNNEV = s.MUNNEV;
                        ujSzemely.MUNCIM = s.MUNCIM;
                        ujSzemely.HOZZATART = s.HOZZATART;
                        ujSzemely.SZULSULY = s.SZULSULY;
                        ujSzemely.HOZZATARTCIM = s.HOZZATARTCIM;
                        ujSzemely.FI_IRSZ = s.FI_IRSZ;
                        ujSzemely.FI_HAZIORV = s.FI_HAZIORV;
                        ujSzemely.FI_AJANLO = s.FI_AJANLO;
                        ujSzemely.AZ_KOD = s.AZ_KOD;
                        ujSzemely.MAS_TAJ = s.MAS_TAJ;
                        ujSzemely.TELEFON1 = s.TELEFON1;
                        ujSzemely.TELEFON2 = s.TELEFON2;
                        ujSzemely.TELEFON3 = s.TELEFON3;
                        ujSzemely.TASAK = s.TASAK;
                        ujSzemely.SZUL_HELY = s.SZUL_HELY;
                        ujSzemely.GPD = s.GPD;
                        ujSzemely.HIRLEVEL = s.HIRLEVEL;
                        ujSzemely.VIP = s.VIP;
                        ujSzemely.KOZGY_SZAM = s.KOZGY_SZAM;
                        ujSzemely.KOZGYOGY_ERV = s.KOZGYOGY_ERV;

                        //----------- atirt elemek -----
                        ujSzemely.Street = s.Street;
                        ujSzemely.Jelleg = s.Jelleg;
                        ujSzemely.HouseNumber = s.Hsz;
                        ujSzemely.CIM = s.CIM;

                        if (ujSzemely.ARCHIV == null)
                        { ujSzemely.ARCHIV = "N"; }
                        if (ujSzemely.PASSZIV == null)
                        { ujSzemely.PASSZIV = "N"; }

                        ujSzemely.MODDATUM = DateTime.Now;
                        // ez lesz a betegek tábla primary key-je
                        ujSzemely.ID_SZEMELY = newGuid;
                        // a fölösleges eltüntetése
                        ujSzemely.TEMP_BETEG="N";
                        // The status flags are forced to "N" on creation, whatever the incoming
                        // record carried.
                        ujSzemely.IKIR = "N";
                        ujSzemely.MEGHALT = "N";
                        ujSzemely.ARCHIV = "N";
                        ujSzemely.PASSZIV = "N";

                        ujSzemely.IKIR = "N";
                        ujSzemely.HISCOM = "N";

                        Db.SZEMELY.Add(ujSzemely);
                        // Logged before SaveChanges, but ID_SZEMELY is already set from the
                        // client-side Guid, so the audit JSON carries the final key.
                        As.DbLog($"SZEMELY|new szemely hash", "SAVE", JsonConvert.SerializeObject(ujSzemely), $"BetegModositSave-SZEMELY");
                        Db.SaveChanges();

                        // PadRight(32, ' ') only lengthens a shorter key to 32 characters with
                        // trailing spaces; a key of 32 or more characters passes unchanged. The
                        // same padded text is appended to both hash inputs.
                        SqlParameter p1 = new SqlParameter("@key", key.PadRight(32, ' '));
                        SqlParameter p2 = new SqlParameter("@id_sz", newGuid);
                        // BHASH input is the GDPR_BETEG key as text followed by the padded key,
                        // e.g. ID_BETEG 57 gives "57" plus those 32 characters. C# strings are
                        // sent to SQL Server as nvarchar, so HASHBYTES hashes their UTF-16 bytes.
                        SqlParameter p3 = new SqlParameter("@osszid", GBETEG.ID_BETEG.ToString() + key.PadRight(32, ' '));

                        // mindkettő hash adatbázisra
                        Db.Database.ExecuteSqlRaw("INSERT INTO GDPR (BHASH, SHASH) VALUES (HASHBYTES('SHA1',@osszid ), HASHBYTES('SHA1', convert(nvarchar(36), @id_sz) + @key))", p1,p2,p3);

                        // Commits only after the raw insert succeeds; the value returned is the
                        // GDPR_BETEG key, not a BETEG key, and no BETEG row is written on this
                        // path.
                        transaction.Commit();
                        return GBETEG.ID_BETEG;
                    }
                    catch (Exception e)
                    {
                        // Any exception in the branch, including one from the raw SQL, rolls back
                        // every write made here, and the caller receives 0.
                        transaction.Rollback();
                        As.LogTableInsert("SaveDolgozoToBetegHash", "save", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
                        As.SetPop("Nem sikerült a dolgozó mentése!");
                        return 0;
                    }
                }
                    
            }
            // For an edit, Find returns a tracked entity, so the assignments below are picked up
            // by SaveChanges without an explicit Update call.
            BETEG selected = new BETEG();
            // ha idbeteg=0 akkor jön létre az adat, úgyhogy lekérni nem kell
            if (s.ID_BETEG != (decimal)0)
            { selected = Db.BETEG.Find(s.ID_BETEG); }
            else
            { selected = new BETEG(); }

            // These assignments sit outside the try, so an exception raised here reaches the
            // caller instead of producing the popup and 0.
            selected.TAJ = s.TAJ.Replace(" ", "");
            selected.BETEGNEME = s.BETEGNEME;
            selected.BETEGNEV = s.BETEGNEV;
            selected.FI_FELVIVO=Id_Kezelo;
            selected.FI_KEZELO = Id_Kezelo;
            selected.MODDATUM = DateTime.Now;
            selected.FI_IRSZ = s.FI_IRSZ;
            selected.FI_CSALALL = s.FI_CSALALL;
            selected.FI_ORSZAG = s.FI_ORSZAG;
            selected.FI_FEOR = s.FI_FEOR;
            selected.FI_VERCSOP = s.FI_VERCSOP;
            selected.LEANYNEV = s.LEANYNEV;
            selected.VAROS = s.VAROS;

            selected.ANYJANEV = s.ANYJANEV;
            selected.SZULDAT = s.SZULDAT;
            selected.MUNNEV = s.MUNNEV;
            selected.MUNCIM = s.MUNCIM;
            selected.HOZZATART = s.HOZZATART;
            selected.SZULSULY = s.SZULSULY;
            selected.HOZZATARTCIM = s.HOZZATARTCIM;
            selected.FI_IRSZ = s.FI_IRSZ;
            selected.FI_HAZIORV = s.FI_HAZIORV;
            selected.FI_AJANLO = s.FI_AJANLO;
            selected.AZ_KOD = s.AZ_KOD;
            selected.MAS_TAJ = s.MAS_TAJ;
            selected.TELEFON1 = s.TELEFON1;
            selected.TELEFON2 = s.TELEFON2;
            selected.TELEFON3 = s.TELEFON3;
            selected.TASAK = s.TASAK;
            selected.SZUL_HELY = s.SZUL_HELY;
            selected.GPD = s.GPD;
            selected.HIRLEVEL = s.HIRLEVEL;
            selected.VIP = s.VIP;
            selected.KOZGY_SZAM = s.KOZGY_SZAM;
            selected.KOZGYOGY_ERV = s.KOZGYOGY_ERV;

            //----------- atirt elemek -----
            selected.Street = s.Street;
            selected.Jelleg = s.Jelleg;
            selected.HouseNumber =s.Hsz;
            selected.CIM = s.CIM;

            // Status flags are set only on creation, so an edit leaves the stored values
            // untouched; Add is needed only here because edited entities are already tracked.
            if (s.ID_BETEG == (decimal)0)
            {
                selected.TEMP_BETEG = "N";
                selected.IKIR = "N";
                selected.MEGHALT = "N";
                selected.ARCHIV = "N";
                selected.PASSZIV = "N";
                Db.BETEG.Add(selected);
            }
            try
            {
                // The log label uses the incoming ID, so every new record is logged as "BETEG|0",
                // and the entry is made before SaveChanges.
                As.DbLog($"BETEG|{s.ID_BETEG.ToString()}", "SAVE", JsonConvert.SerializeObject(selected), $"BetegModositSave-BETEG");
                Db.SaveChanges();

                // After SaveChanges the database-generated key is on the entity, so a new record
                // returns its fresh ID_BETEG.
                return selected.ID_BETEG;
            }
            catch (DbUpdateException e)
            {
                // Both catch blocks act alike: a popup, an error log with the inner exception's
                // message when there is one, and 0 as the result.
                As.SetPop("Nem sikerült a mentés!");
                As.LogTableInsert("BetegModositSave", "save", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
                return 0;
            }
            catch (Exception e)
            {
                As.SetPop("Nem sikerült a mentés!");
                As.LogTableInsert("BetegModositSave", "save", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
                return 0;
            }
        }

        /// <summary>
        /// Lists the id and name of every characteristic in one group. An empty group gives an
        /// empty list, and null means the query failed.
        /// </summary>
        public List<DD_BetegJellemzoRec> DD_Jellemzo(decimal Id_Jelcsop) {
            try
            {
                return Db._JELLEMZO.Where(j=>j.FI_JELCSOP==Id_Jelcsop)
                    .Select(j => new DD_BetegJellemzoRec(j.ID_JELLEMZO, j.JELLEMZONEV))
                    .ToList();
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("DD_Jellemzo", "select", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
            }
            catch (Exception e)
            {
                As.LogTableInsert("DD_Jellemzo", "select", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// Loads one BETEGJELL row for editing and adds its group. The characteristic's FI_JELCSOP
        /// is read from _JELLEMZO, then the matching _JELCSOP row supplies the ID passed as the
        /// record's second argument. A missing BETEGJELL, _JELLEMZO or _JELCSOP row makes a
        /// dereference throw, which the generic catch logs before returning null.
        /// </summary>
        public BetegJellRec BetegJellemzoEdit(decimal Id_Betegjell)
        {
            try
            {
                var q = (from w in Db.BETEGJELL
                         where w.ID_BETEGJELL == Id_Betegjell
                         select w).FirstOrDefault();

                decimal Id_Jelcsop = Db._JELLEMZO.Where(w => w.ID_JELLEMZO == q.IF_JELLEMZO).FirstOrDefault().FI_JELCSOP;
                decimal Id_Jellemzo = Db._JELCSOP.Where(w => w.ID_JELCSOP == Id_Jelcsop)
            .FirstOrDefault().ID_JELCSOP;

                return new BetegJellRec(q.ID_BETEGJELL, Id_Jellemzo, q.IF_JELLEMZO, q.IF_BETEG, q.JELLEMDATUM, q.JELLEMMEGJ, q.BIZALMAS, q.FI_KEZELO_BIZ, q.FI_EGYSEG_BIZ);
                
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("BetegJellemzoEdit", "select", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
            }
            catch (Exception e)
            {
                As.LogTableInsert("BetegJellemzoEdit", "select", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
            }
            return null;
        }


        /// <summary>
        /// Copies an edited characteristic onto BETEGJELL and returns "" on success, or the As.Cc
        /// message on failure.
        /// </summary>
        public string BetegJellemzoSave(BetegJellRec s, decimal Id_Kezelo)
        {
            BETEGJELL selected = new BETEGJELL();
            // Edits work on the entity that Find tracks; only an id of 0 reaches the Add call
            // below.
            if (s.Id_BetegJell != (decimal)0)
            { selected = Db.BETEGJELL.Find(s.Id_BetegJell); }
            else
            { selected = new BETEGJELL(); }

            if (selected == null)
            {
                selected = new BETEGJELL();
            }

            selected.IF_BETEG = s.If_Beteg;
            selected.IF_JELLEMZO = s.If_Jellemzo;
            selected.JELLEMDATUM = s.JellemDatum;
            selected.JELLEMMEGJ = s.JellemMegj;
            selected.FI_KEZELO = Id_Kezelo;
            selected.MODDATUM = DateTime.Now;
            selected.BIZALMAS = s.Bizalmas;
            // A 0 from the form is stored as null, so 0 means no operator link and no unit link in
            // the saved row.
            selected.FI_KEZELO_BIZ = s.Fi_Kezelo_Biz == 0 ? null : s.Fi_Kezelo_Biz;
            selected.FI_EGYSEG_BIZ = s.Fi_Egyseg_Biz == 0 ? null : s.Fi_Egyseg_Biz;

            if (s.Id_BetegJell == (decimal)0)
            {
                Db.BETEGJELL.Add(selected);
            }
            try
            {
                // As in the other saves, the label uses the incoming id, so new rows are logged as
                // "BETEGJELL|0".
                As.DbLog($"BETEGJELL|{s.Id_BetegJell.ToString()}", "SAVE", JsonConvert.SerializeObject(selected), $"BetegJellemzoSave");
                Db.SaveChanges();
                return "";
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("BetegJellemzoSave", "save", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
                return As.Cc("NNem sikerült a mentés!");
            }
            catch (Exception e)
            {
                As.LogTableInsert("BetegJellemzoSave", "save", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
                return As.Cc("Nem sikerült a mentés!");
            }
        }

        /// <summary>
        /// Deletes one BETEGJELL row by key. An id with no row returns "" just as a successful
        /// delete does, so callers cannot tell the two apart.
        /// </summary>
        public string BetegJellDell(decimal id)
        {
            var betegjell = Db.BETEGJELL.Find(id);
            if (betegjell != null)
            {
                try
                {
                    Db.BETEGJELL.Remove(betegjell);
                    // The audit entry is written after Remove and before SaveChanges, so it is
                    // recorded even when the delete then fails.
                    As.DbLog($"BETEGJELL|{id.ToString()}", "DELETE", JsonConvert.SerializeObject(betegjell), $"BetegJellDell");
                    Db.SaveChanges();
                    return ""; 
                }
                catch (DbUpdateException e)
                {
                    As.LogTableInsert("BetegJellDell", "select", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
                    return As.Cc("Hiba a mentés során!");
                }
                catch (Exception e)
                {
                    As.LogTableInsert("BetegJellDell", "select", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
                    return As.Cc("Hiba a mentés során!");
                }
                
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Reads the first note row for the BETEG record. When there is none, q is null and the
        /// constructor call throws, which the catch logs before returning null; null therefore
        /// covers both "no note" and "query failed".
        /// </summary>
        public BetegMegjegyzRec BetegMegjegyzes(decimal Id_Beteg)
        {
            try
            {
                var q = Db.BETEG_MEGJEGYZES.Where(w => w.IF_BETEG == Id_Beteg).FirstOrDefault();

                return new BetegMegjegyzRec(q.IF_BETEG, q.MEGJEGYZ, q.HMEGJ);
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("BetegMegjegyzes", "select", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
            }
            catch (Exception e)
            {
                As.LogTableInsert("BetegMegjegyzes", "select", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
            }
            return null;
        }


        /// <summary>
        /// Upserts the single note row of a BETEG record, keyed by If_Beteg; TITKOS is always
        /// written as "N".
        /// </summary>
        public string BetegMegjegyzesSave(BetegMegjegyzRec s)
        {
            BETEG_MEGJEGYZES selected = new BETEG_MEGJEGYZES();
            // Find uses If_Beteg as the key, so an existing note comes back tracked and is updated
            // in place.
            if (s.If_Beteg != (decimal)0)
            { selected = Db.BETEG_MEGJEGYZES.Find(s.If_Beteg); }
            else
            { selected = new BETEG_MEGJEGYZES(); }

            if (selected == null)
            {
                selected = new BETEG_MEGJEGYZES();
            }

            selected.IF_BETEG = s.If_Beteg;
            selected.MEGJEGYZ = s.Megjegyz;
            selected.HMEGJ = s.Hmegj;
            selected.TITKOS = "N";

            // Whether to Add is decided by a query on IF_BETEG, not by the key being 0, so the
            // first note for a record is inserted and later saves update it.
            if (!Db.BETEG_MEGJEGYZES.Any(a=> a.IF_BETEG==s.If_Beteg))
            {
                Db.BETEG_MEGJEGYZES.Add(selected);
            }

            try
            {
                As.DbLog($"BETEG_MEGJEGYZES|{s.If_Beteg.ToString()}", "SAVE", JsonConvert.SerializeObject(selected), $"BetegMegjegyzesSave");
                Db.SaveChanges();
                return "";
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("BetegMegjegyzesSave", "select", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
                return As.Cc("NNem sikerült a mentés!");
            }
            catch (Exception e)
            {
                As.LogTableInsert("BetegMegjegyzesSave", "select", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
                return As.Cc("Nem sikerült a mentés!");
            }
        }

        /// <summary>
        /// Builds the view of one past event in this order: its documents, its diagnoses, its
        /// procedures, the BETEG data from ElojegyzesService and then its prescriptions. Documents
        /// carry the description name and the text returned by GetDoksi. If one step throws, the
        /// error is logged and the partly filled object is still returned, with the later members
        /// left at their defaults.
        /// </summary>
        public PrevEsemenyClass PrevEsemenyData(decimal Id_Hist, decimal Id_Beteg)
        {
            PrevEsemenyClass data = new PrevEsemenyClass();
            
            try
            {
                data.histDok = Db.HISTDOKUMENTUM.Where(h=>h.FI_HISTORY==Id_Hist) 
                                                .Select(h => new PrevEsemHistDokRec(h.ID_HISTDOKUMENTUM, h.FI_HISTORY, Db._LEIRAS.Where(w => w.ID_LEIRAS == h.FI_LEIRAS).Select(s => s.LEIRASNEV).First() ,As.GetDoksi(h.SZOVEG_NEW, h.CRYPT)))
                                                .ToList();
                // Each diagnosis looks up _BNO twice by DIAGKOD, once for the code and once for
                // the name; procedures do the same against _BEAV by IF_BEAV.
                data.bnoList = Db.DIAGNOZIS.Where(b => b.FI_HISTORY == Id_Hist)
                                           .Select(s => new { Id_Diag = s.ID_DIAGNOZIS, BnoKod = Db._BNO.Where(w => w.ID_BNO == s.DIAGKOD).Select(s => s.BNOKOD).First(), BnoNev = Db._BNO.Where(w => w.ID_BNO == s.DIAGKOD).Select(s => s.BNONEV).First() })
                                           .Select(s => new PrevEsemDiagRec(s.Id_Diag, s.BnoKod, s.BnoNev))
                                           .ToList();
                data.oenoList = Db.AMBBEAV.Where(a => a.IF_HISTORY == (Id_Hist))
                                          .Select(s => new { Id_Ambbeav = s.ID_AMBBEAV, BeavKod = Db._BEAV.Where(w => w.ID_BEAV == (s.IF_BEAV)) 
                                                                                                                      .Select(s => s.BEAVKOD).First(), BeavNev = Db._BEAV.Where(w => w.ID_BEAV == (s.IF_BEAV)) 
                                                                                                                                                               .Select(s => s.BEAVNEV).First(), BeavMenny = s.BEAVMENNY })
                                          .Select(s => new PrevEsemBeavRec(s.Id_Ambbeav, s.BeavKod, s.BeavMenny, s.BeavNev))
                                          .ToList();
                // The decimal ID is cast to int, which drops any fractional part before
                // GetBetegAdat receives it.
                data.betegRec = es.GetBetegAdat((int)Id_Beteg);
                data.recptek = As.GetReceptToEsemenyView(Id_Hist);
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("DD_BetegJelleg", "select", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
            }
            catch (Exception e)
            {
                As.LogTableInsert("DD_BetegJelleg", "select", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
            }
            return data;
        }

         /// <summary>
         /// Lists the specialist opinions for one BETEG record and event, turning each foreign key
         /// into display text with correlated subqueries. These give the operator and unit names,
         /// "OEP_NEV (KISZ_EGYS)" for the medicine and "BNOKOD - BNONEV" for the diagnosis; code
         /// A01 with name X gives "A01 - X". The result is null when the query throws.
         /// </summary>
         public List<SzakvelemenyRec> SzakvelemenyekList(decimal Id_Beteg, decimal Fi_History)
        {
            try
            {
                return Db.SZAKVELEMENY.Where(s => s.FI_BETEG == Id_Beteg && s.FI_HISTORY == Fi_History)
                                      .Select(s => new {
                                           Id_Szakvelemeny = s.ID_SZAKVELEMENY,
                                           Fi_Beteg = s.FI_BETEG,
                                           Kezelo = Db.KEZELO.Where(w => w.ID_KEZELO == s.FI_KEZELO).First().KEZELONEV,
                                           Egyseg = Db.EGYSEG.Where(w => w.ID_EGYSEG == s.FI_EGYSEG).First().EGYSEGNEV,
                                           Gyogysz = Db.PUPHA_GYOGYSZ.Where(w => w.ID_GYOGYSZ == s.FI_PUPHA_GYOGYSZ).Select(s => s.OEP_NEV + " (" + s.KISZ_EGYS + ")").First(),
                                           Bno = Db._BNO.Where(w => w.ID_BNO == s.FI_BNO).Select(s => s.BNOKOD + " - " + s.BNONEV).First(),
                                           Sorszam = s.SORSZAM,
                                           Datum_Tol = s.DATUM_TOL,
                                           Datum_Ig = s.DATUM_IG,
                                           Dozis = s.DOZIS,
                                           Eupontok = Db.PUPHAX_EUPONTOK.Where(w => w.ID == s.FI_EUPONTOK.ToString()).Select(s => s.PONTSZAM + " " + s.PERJELZES).First(),
                                           Tetelek = s.TETELEK,
                                           Old = s.OLD,
                                           Aktiv = s.AKTIV,
                                           Jogcim = s.JOGCIM
                                      }).Select(s=> new SzakvelemenyRec(
                                           s.Id_Szakvelemeny,
                                           s.Kezelo,
                                           s.Egyseg,
                                           s.Gyogysz,
                                           s.Bno,
                                           s.Sorszam,
                                           s.Datum_Tol,
                                           s.Datum_Ig,
                                           s.Dozis,
                                           s.Eupontok,
                                           s.Tetelek,
                                           s.Old,
                                           s.Aktiv,
                                           s.Jogcim
                                      )).ToList();
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("SzakvelemenyekList", "select", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
            }
            catch (Exception e)
            {
                As.LogTableInsert("SzakvelemenyekList", "select", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
            }
            return null;
        }


        /// <summary>
        /// Lists the BETEG records linked to one web user. The inner join on BETEG drops any link
        /// whose BETEG row is absent, and archived links are included, with ARCHIV passed through
        /// for the caller to filter.
        /// </summary>
        public List<WebKezeloBetegekRec> WebBetegekList(decimal Id_WebKezelo) {
            try
            {
                return (from w in Db.WEBKEZELO_BETEG
                        join b in Db.BETEG
                        on w.FI_BETEG equals b.ID_BETEG
                        where w.FI_WEBKEZELO == Id_WebKezelo
                        select new
                        {
                            w.ID_WEBKEZELO_BETEG,
                            w.KEZD,
                            w.VEGE,
                            b.BETEGNEV,
                            b.TAJ,
                            b.SZULDAT,
                            b.ANYJANEV,
                            b.VAROS,
                            b.CIM,
                            w.RELATION,
                            b.ID_BETEG,
                            w.ARCHIV,
                        }).Select(s => new WebKezeloBetegekRec(
                            s.ID_WEBKEZELO_BETEG,
                            s.KEZD,
                            s.VEGE,
                            s.BETEGNEV,
                            s.TAJ,
                            s.SZULDAT,
                            s.ANYJANEV,
                            s.VAROS,
                            s.CIM,
                            s.RELATION,
                            s.ID_BETEG,
                            s.ARCHIV
                        ))
                        .ToList();
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("WebBetegekList", "select", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
            }
            catch (Exception e)
            {
                As.LogTableInsert("WebBetegekList", "select", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
            }
            return null;
        }


        /// <summary>
        /// Saves a web user and then its BETEG links, returning "" on success or the As.Cc message
        /// when any step throws.
        /// </summary>
        public string SaveWebKezelo(WebKezeloRec wkezelo, List<WebKezeloBetegekRec> wkbetegek) 
        {
            try
            {
                // GetInt32(32001) returns a value from 0 to 32000. The key joins the typed
                // password, that number and Fi_Beteg times 13 as text, e.g. JELSZO "abc", 517 and
                // Fi_Beteg 4 give "abc51752"; a null JELSZO joins as empty text.
                int rand = RandomNumberGenerator.GetInt32(32001);
                string key = wkezelo.JELSZO + rand.ToString() + (wkezelo.Fi_Beteg * 13).ToString();

                WEBKEZELO save1 = new WEBKEZELO();

                // For edits, Find returns a tracked entity; a key with no row leaves save1 null,
                // so the first assignment throws into the outer catch.
                if (wkezelo.ID_WEBKEZELO != (decimal)0)
                { save1 = Db.WEBKEZELO.Find(wkezelo.ID_WEBKEZELO); }
                else
                { save1 = new WEBKEZELO(); }

                save1.FELHASZNALO = wkezelo.FELHASZNALO;
                // Kept as the SHA-256 the portal's sign-in (LoginService) compares, not as typed.
                save1.JELSZO = wkezelo.JELSZO == null ? null : LoginService.ComputeSha256Hash(wkezelo.JELSZO);
                save1.NEV = wkezelo.NEV;
                save1.IRSZ = wkezelo.IRSZ;
                save1.VAROS = wkezelo.VAROS;
                save1.CIM = wkezelo.CIM;
                save1.TEL = wkezelo.TEL;
                save1.FAX = wkezelo.FAX;
                save1.EMAIL = wkezelo.EMAIL;
                save1.ARCHIV = wkezelo.ARCHIV;
                save1.PECSETSZAM = wkezelo.PECSETSZAM;
                save1.PRAXIS = wkezelo.PRAXIS;
                save1.FI_HAZIORV = wkezelo.FI_HAZIORV == 0 ? null : wkezelo.FI_HAZIORV;
                save1.USERTYPE = wkezelo.USERTYPE;
                save1.FI_KEZELO = wkezelo.FI_KEZELO == 0 ? null : wkezelo.FI_KEZELO;
                // SEC_PASSWORD holds the Crypt.Sha512 result over that key, and a fresh random
                // number is drawn on every save.
                save1.SEC_PASSWORD = Crypt.Sha512(key);

                if (wkezelo.ID_WEBKEZELO == (decimal)0)
                {
                    Db.WEBKEZELO.Add(save1);
                }

                try
                {
                    // The audit copy is built as a JObject so the two password columns can be
                    // removed before logging, while the saved entity keeps them.
                    var save1Log = JObject.FromObject(save1);
                    save1Log.Remove("JELSZO");
                    save1Log.Remove("SEC_PASSWORD");
                    As.DbLog($"WEBKEZELO|{wkezelo.ID_WEBKEZELO.ToString()}", "SAVE", save1Log.ToString(Formatting.None), $"SaveWebKezelo");
                    // This SaveChanges must come before any link row is written, because it sets
                    // save1.ID_WEBKEZELO for a new user.
                    Db.SaveChanges();

                    // For a user of type "I", one link with relation "U" to wkezelo.Fi_Beteg is
                    // created. The Any check stops repeated saves from adding duplicates.
                    if (save1.USERTYPE == "I")
                    {
                        if (!Db.WEBKEZELO_BETEG.Any(a => a.FI_WEBKEZELO == save1.ID_WEBKEZELO && a.FI_BETEG == wkezelo.Fi_Beteg))
                        {
                            WEBKEZELO_BETEG wb = new WEBKEZELO_BETEG();
                            wb.FI_WEBKEZELO = save1.ID_WEBKEZELO;
                            wb.FI_BETEG = wkezelo.Fi_Beteg;
                            wb.KEZD = DateTime.Now;
                            wb.RELATION = "U";
                            wb.ARCHIV = "N";
                            Db.WEBKEZELO_BETEG.Add(wb);
                            try
                            {
                                As.DbLog($"WEBKEZELO_BETEG|new relation=U", "SAVE", JsonConvert.SerializeObject(wb), $"SaveWebKezelo");
                                Db.SaveChanges();    
                            }
                            catch (Exception)
                            {
                                
                                throw;
                            }
                        }
                    }
                    // wkb is reassigned on every pass: found by key for an existing link, or new
                    // for ID 0. Each link is saved with its own SaveChanges and no transaction, so
                    // links saved before a failure stay in the database.
                    WEBKEZELO_BETEG wkb = new WEBKEZELO_BETEG();
                    foreach (var item in wkbetegek)
                    {
                        if (item.ID_WEBKEZELO_BETEG != (decimal)0)
                        { wkb = Db.WEBKEZELO_BETEG.Find(item.ID_WEBKEZELO_BETEG); }
                        else
                        { wkb = new WEBKEZELO_BETEG(); }

                        wkb.FI_WEBKEZELO = save1.ID_WEBKEZELO;
                        wkb.FI_BETEG = item.ID_BETEG;
                        wkb.KEZD = item.KEZD;
                        wkb.RELATION = item.RELATION;
                        wkb.ARCHIV = item.ARCHIV;
                        // Archiving a link ("I") stamps VEGE with the current time and ignores the
                        // incoming end date; otherwise the incoming VEGE is kept.
                        if (item.ARCHIV=="I") {
                            wkb.VEGE = DateTime.Now;
                        }
                        else {
                            wkb.VEGE = item.VEGE;
                        }

                        if (item.ID_WEBKEZELO_BETEG == 0)
                        {
                            Db.WEBKEZELO_BETEG.Add(wkb);
                        }
                        try
                        {
                            As.DbLog($"WEBKEZELO_BETEG|new", "SAVE", JsonConvert.SerializeObject(wkb), $"SaveWebKezelo");
                            Db.SaveChanges();
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                        
                    }
                }
                catch (Exception)
                {
                    // The inner handlers only rethrow, so every failure ends in the outer catches,
                    // which log it and return the message.
                    throw;
                }
                
                
                return "";
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("SaveWebKezelo", "save", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
                return As.Cc("Nem sikerült a mentés!");
            }
            catch (Exception e)
            {
                As.LogTableInsert("SaveWebKezelo", "save", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
                return As.Cc("Nem sikerült a mentés!");
            }
        }

    }
}
