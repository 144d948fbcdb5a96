/*
 * Provides the patient data operations: filtered patient searches, the notification history and
 * latest occupation of a patient, recording a notification opt-out, and saving patient master
 * data. The search methods build one IQueryable over SZEMELY step by step, then project each row
 * to BetegSearch_Lista with a formatted TAJ and a status label. BetegModositSave reads a setup
 * flag from AdminServiceAsync. When that flag is "I" and the patient is new, it writes a
 * GDPR_BETEG row, a SZEMELY row and a hashed GDPR row in one transaction; otherwise it updates or
 * inserts a BETEG row. Every method shares the injected EloDbContext. The save methods return ""
 * on success, and on failure they log through AdminService and return a message or "*".
 */
using Elojegyzes.AsyncServices;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using LinqToDB.Data;
using LinqToDB.EntityFrameworkCore;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.Caching.Memory;
using Newtonsoft.Json;
using System.Data;
using System.Diagnostics;

namespace Elojegyzes
{
    public class BetegserviceAsync
    {
        /// <summary>
        /// Every query and save goes through this context, and its change tracker is shared by all
        /// methods. A SaveChangesAsync in one method therefore also writes any entity another call
        /// left pending on the same instance.
        /// </summary>
        private readonly EloDbContext Db;
        /// <summary>
        /// Used for error logging, for message text through Cc, for the current operator through
        /// GetKezelo and for AltMessage.
        /// </summary>
        private readonly AdminService As;
        /// <summary>
        /// Only used to read the setup flag that picks the save path in BetegModositSave.
        /// </summary>
        private readonly AdminServiceAsync adAsync;
        public BetegserviceAsync(EloDbContext Db,AdminService As, AdminServiceAsync adAsync)
        {
            this.Db = Db;
            this.As = As;
            this.adAsync = adAsync;
        }
        /// <summary>
        /// Fills only the notification list and the occupation; every other BetegRec field keeps
        /// its default. The two queries are awaited one after the other because they share one
        /// DbContext.
        /// </summary>
        public async Task<BetegRec> GetBetegAdatAsync(int Id)
        {
            BetegRec bRec = new BetegRec();
            
            // The list is stored as a JSON string, not as objects, so consumers of ErtesitList
            // must deserialize it.
            bRec.ErtesitList = JsonConvert.SerializeObject(await BetegErtesitListAsync(Id));
            bRec.Munkakor = await GetMunkakorByBetegIdAsync(Id);
            return bRec;
        }
        public async Task<List<BetegSearch_Lista>> GetMindenBetegAsync(SearchPropFesz szures)
        {
            // These are static LinqToDB settings, so tracing to Debug output is switched on for
            // the whole process, not just this query.
            DataConnection.TurnTraceSwitchOn();
            DataConnection.WriteTraceLine = (s, t, l) => Debug.WriteLine(s);
            using var ldb = Db.CreateLinqToDBConnection();
            // Every search starts by excluding rows flagged "I" in PASSZIV or HISCOM; the filters
            // below only narrow this further.
            var q = Db.SZEMELY.Where(c => c.PASSZIV != "I").Where(c => c.HISCOM != "I");
            // oadosz "O" keeps non-archived rows and "A" keeps archived ones; any other value,
            // null included, applies no archive filter.
            if (szures.oadosz == "O")
            {
                q = q.Where(k => k.ARCHIV != "I");
            }
            else if (szures.oadosz == "A")
            {
                q = q.Where(k => k.ARCHIV == "I");
            }
            
            // statusz "G" keeps deceased patients and "E" keeps living ones; any other value keeps
            // both.
            if (szures.statusz == "G")
            {
                q = q.Where(k => k.MEGHALT == "I");
            }
            else if (szures.statusz == "E")
            {
                q = q.Where(k => k.MEGHALT != "I");
            }
            // Each text filter is applied only when its value is non-empty (an empty form field
            // binds as null), so an all-empty search returns every remaining row.
            if (!string.IsNullOrEmpty(szures.Nev))
            {
                q = q.Where(k => k.BETEGNEV.Contains(szures.Nev));
            }
            if (!string.IsNullOrEmpty(szures.Taj))
            {
                // Spaces and hyphens are stripped from the stored TAJ and spaces from the input,
                // then the two must be equal. For example, stored "123-456-789" and input "123 456
                // 789" both become "123456789" and match.
                q = q.Where(k => k.TAJ.Replace(" ", "").Replace("-", "") == szures.Taj.Replace(" ", ""));
            }
            if (!string.IsNullOrEmpty(szures.Tel))
            {
                // Matches a substring of any of the three phone numbers after the same
                // normalisation. The null checks keep Replace from running on an empty column.
                q = q.Where(k => k.TELEFON1!=null && k.TELEFON1.Replace(" ", "").Replace("-", "").Contains( szures.Tel.Replace(" ", ""))
                || k.TELEFON2 != null && k.TELEFON2.Replace(" ", "").Replace("-", "").Contains(szures.Tel.Replace(" ", ""))
                || k.TELEFON3 != null && k.TELEFON3.Replace(" ", "").Replace("-", "").Contains(szures.Tel.Replace(" ", ""))
                );
            }
            if (!string.IsNullOrEmpty(szures.cim))
            {
                q = q.Where(k =>k.CIM != null && k.CIM.Contains(szures.cim) );
            }
            // A TAJ longer than 3 characters, once spaces are removed, is shown in groups of 3, 3
            // and the rest, so "123456789" becomes "123 456 789". A null TAJ becomes "", and a TAJ
            // of 3 characters or fewer is returned as stored. ARCHIV "I" shows as "Archív";
            // anything else shows as "Aktív".
            var lis = await (from k in q
                             orderby k.BETEGNEV
                             select new BetegSearch_Lista(
                             k.ID_BETEG
                             ,k.FI_PARTNER
                             , k.TAJ!=null ? k.TAJ.Replace(" ","").Length > 3 ? k.TAJ.Replace(" ", "").Substring(0, 3) + " " + k.TAJ.Replace(" ", "").Substring(3, 3) + " " + k.TAJ.Replace(" ", "").Substring(6) : k.TAJ : "",
                             k.BETEGNEV,k.BETEGNEME,k.CIM,k.TELEFON1,k.TELEFON2,k.TELEFON3,k.EMAIL,

                               k.ARCHIV == "I" ? "Archív" : "Aktív", k.Position,k.ANYJANEV
                               ,k.FI_HAZIORV
                               )).ToListAsync();
            // The in-memory OrderBy decides the final order by the record's Text. Because OrderBy
            // is stable, rows with equal Text keep the database order by BETEGNEV.
            lis= lis.OrderBy(a=>a.Text).ToList();
            return lis;
        }

        /// <summary>
        /// The patient id is compared with CERTEK_NUM, a value column of SZEMELY_ADAT, not with a
        /// key column. GetBetegAdatAsync passes an int here, which converts implicitly to decimal.
        /// </summary>
        public async Task<string> GetMunkakorByBetegIdAsync(decimal Id_Beteg)
        {
            // Takes the newest (highest id) "M" row for the patient and returns its dictionary
            // text (the occupation name of the FEOR code). Returns null when there is none.
            string ret = await (from a in Db.SZEMELY_ADAT
                                join szotar in Db._FEOR on a.CERTEK_KOD equals szotar.ID_FEOR
                                where a.CTIPUS == "M" && a.CERTEK_NUM == Id_Beteg
                                orderby a.ID_SZEMELY_ADAT descending
                                select szotar.FOGLALKOZAS).FirstOrDefaultAsync();
            return ret;
        }
        /// <summary>
        /// Uses the same filters and projection as GetMindenBetegAsync, so a change to the search
        /// rules has to be made in both methods to keep their results aligned.
        /// </summary>
        public async Task<List<BetegSearch_Lista>> GetMindenBetegCsoportAsync(SearchPropFesz szures)
        {
            DataConnection.TurnTraceSwitchOn();
            DataConnection.WriteTraceLine = (s, t, l) => Debug.WriteLine(s);
            using var ldb = Db.CreateLinqToDBConnection();
            var q = Db.SZEMELY.Where(c => c.PASSZIV != "I").Where(c => c.HISCOM != "I");
            if (szures.oadosz == "O")
            {
                q = q.Where(k => k.ARCHIV != "I");
            }
            else if (szures.oadosz == "A")
            {
                q = q.Where(k => k.ARCHIV == "I");
            }

            if (szures.statusz == "G")
            {
                q = q.Where(k => k.MEGHALT == "I");
            }
            else if (szures.statusz == "E")
            {
                q = q.Where(k => k.MEGHALT != "I");
            }
            if (!string.IsNullOrEmpty(szures.Nev))
            {
                q = q.Where(k => k.BETEGNEV.Contains(szures.Nev));
            }
            if (!string.IsNullOrEmpty(szures.Taj))
            {
                q = q.Where(k => k.TAJ.Replace(" ", "").Replace("-", "") == szures.Taj.Replace(" ", ""));
            }
            if (!string.IsNullOrEmpty(szures.Tel))
            {
                q = q.Where(k => k.TELEFON1 != null && k.TELEFON1.Replace(" ", "").Replace("-", "").Contains(szures.Tel.Replace(" ", ""))
                || k.TELEFON2 != null && k.TELEFON2.Replace(" ", "").Replace("-", "").Contains(szures.Tel.Replace(" ", ""))
                || k.TELEFON3 != null && k.TELEFON3.Replace(" ", "").Replace("-", "").Contains(szures.Tel.Replace(" ", ""))
                );
            }
            if (!string.IsNullOrEmpty(szures.cim))
            {
                q = q.Where(k => k.CIM != null && k.CIM.Contains(szures.cim));
            }
            var lis = await (from k in q
                             orderby k.BETEGNEV
                             select new BetegSearch_Lista(
                             k.ID_BETEG
                             , k.FI_PARTNER
                             , k.TAJ != null ? k.TAJ.Replace(" ", "").Length > 3 ? k.TAJ.Replace(" ", "").Substring(0, 3) + " " + k.TAJ.Replace(" ", "").Substring(3, 3) + " " + k.TAJ.Replace(" ", "").Substring(6) : k.TAJ : ""
                             , k.BETEGNEV, k.BETEGNEME, k.CIM, k.TELEFON1, k.TELEFON2, k.TELEFON3, k.EMAIL,

                               k.ARCHIV == "I" ? "Archív" : "Aktív", k.Position, k.ANYJANEV
                               , k.FI_HAZIORV
                               )).ToListAsync();
            lis = lis.OrderBy(a => a.Text).ToList();
            return lis;
        }
        /// <summary>
        /// The inner join with KEZELO leaves out entries whose FI_KEZELO has no matching operator
        /// row. The newest entries by DATUM come first, and a patient with no entries gets an empty
        /// list.
        /// </summary>
        public async Task<List<BetegErtesitRec>> BetegErtesitListAsync(decimal Id_Beteg)
        {
            var q = Db.BETEG_ERTESITES.Join(Db.KEZELO, b => b.FI_KEZELO, k => k.ID_KEZELO,(b, k) => new { b, k })
                    .Where(b => b.b.FI_BETEG == Id_Beteg)
                    .OrderByDescending(b => b.b.DATUM)
                    .Select(b => new
                    {b.b.ID_BETEG_ERTESITES,b.b.FI_BETEG,b.b.DATUM,b.b.ERTESIT,b.b.FI_KEZELO,b.k.KEZELONEV});
            return await q.Select(s=>new BetegErtesitRec(s.ID_BETEG_ERTESITES,
                s.FI_BETEG
                , s.DATUM
                , s.ERTESIT
                , s.KEZELONEV
                )).ToListAsync();
            
        }
        /// <summary>
        /// Records an opt-out by adding a new row with ERTESIT "N" and leaves earlier rows
        /// untouched. The history read by BetegErtesitListAsync therefore gains a newest entry.
        /// </summary>
        public async Task<string> BetegErtesitLetiltAsync(decimal Id_Beteg, decimal Id_Kezelo)
        {
            BETEG_ERTESITES b = new BETEG_ERTESITES();
            b.FI_BETEG = Id_Beteg;
            b.DATUM = DateTime.Now;
            b.ERTESIT = "N";
            b.FI_KEZELO = Id_Kezelo;
            Db.BETEG_ERTESITES.Add(b);
            // The inner exception message is logged when there is one, because it usually carries
            // the database error. After a failure the entity stays in the Added state in the
            // context, so a later SaveChangesAsync on the same context tries to insert it again.
            try
            {
                await Db.SaveChangesAsync();
                return "";
            }
            catch (Exception ex)
            {
                await As.LogTableInsertAsync("BetegErtesitLetilt", "save", ex.InnerException != null ? ex.InnerException.Message : ex.Message, Id_Kezelo);
                return As.Cc("Nem sikerült a mentés!");
            }
        }
        /// <summary>
        /// Returns "" on success. On a failure in the hash path it returns "*" and puts the message
        /// in As.AltMessage; on a failure in the other path it returns the message itself. The hash
        /// path runs only for a new patient (ID_BETEG 0) when the setup flag is "I".
        /// </summary>
        public async Task<string> BetegModositSave(BetegTorzsAdatRec s,decimal Id_Kezelo)
        {
            if (await adAsync.F_setupAsync("Adatbázis szétválasztása (hash)") == "I" && s.ID_BETEG == 0)
            {
                using IDbContextTransaction transaction = await Db.Database.BeginTransactionAsync();
                try
                {
                    Guid id_sz = Guid.NewGuid();
                    string key = "<gdpr-hash-key>";
                    GDPR_BETEG gdprBeteg = new GDPR_BETEG();

                    // GDPR_BETEG is saved first so that its ID_BETEG, read after the save, can go
                    // into the BHASH value below.
                    Db.GDPR_BETEG.Add(gdprBeteg);
                    await Db.SaveChangesAsync();
                    
                    SZEMELY sz = new SZEMELY();
                    // TAJ is stored without spaces. A null TAJ throws here, and the catch below
                    // turns that into a rollback and "*".
                    sz.TAJ = s.TAJ.Replace(" ","");
                    sz.BETEGNEME = s.BETEGNEME;
                    sz.BETEGNEV = s.BETEGNEV;
                    sz.FI_FELVIVO = Id_Kezelo;
                    sz.FI_KEZELO = Id_Kezelo;
                    sz.MODDATUM = DateTime.Now;
                    sz.FI_IRSZ = s.FI_IRSZ;
                    sz.FI_CSALALL = s.FI_CSALALL;
                    sz.FI_ORSZAG = s.FI_ORSZAG;
                    sz.FI_FEOR = s.FI_FEOR;
                    sz.FI_VERCSOP = s.FI_VERCSOP;
                    sz.LEANYNEV = s.LEANYNEV;
                    sz.VAROS = s.VAROS;
                    sz.ANYJANEV = s.ANYJANEV;
                    sz.SZULDAT = s.SZULDAT;
                    sz.MUNNEV = s.MUNNEV;
                    sz.MUNCIM = s.MUNCIM;
                    sz.HOZZATART = s.HOZZATART;
                    sz.SZULSULY = s.SZULSULY;
                    sz.HOZZATARTCIM = s.HOZZATARTCIM;
                    sz.FI_IRSZ = s.FI_IRSZ;
                    sz.FI_HAZIORV = s.FI_HAZIORV;
                    sz.FI_AJANLO = s.FI_AJANLO;
                    sz.AZ_KOD = s.AZ_KOD;
                    sz.MAS_TAJ = s.MAS_TAJ;
                    sz.TELEFON1 = s.TELEFON1;
                    sz.TELEFON2 = s.TELEFON2;
                    sz.TELEFON3 = s.TELEFON3;
                    sz.TASAK = s.TASAK;
                    sz.SZUL_HELY = s.SZUL_HELY;
                    sz.GPD = s.GPD;
                    sz.HIRLEVEL = s.HIRLEVEL;
                    sz.VIP = s.VIP;
                    sz.KOZGY_SZAM = s.KOZGY_SZAM;
                    sz.KOZGYOGY_ERV = s.KOZGYOGY_ERV;
                    sz.Street = s.Street;
                    sz.Jelleg = s.Jelleg;
                    sz.HouseNumber = s.Hsz;
                    // The address is joined with single spaces, so Street "Fő", Jelleg "utca" and
                    // Hsz "1" give "Fő utca 1". Empty parts still leave their separating spaces.
                    sz.CIM = s.Street + " " + s.Jelleg + " " + s.Hsz;
                    if (sz.ARCHIV == null)
                    {
                        sz.ARCHIV = "N";
                    }
                    if (sz.PASSZIV == null)
                    {
                        sz.PASSZIV = "N";
                    }
                    sz.MODDATUM = DateTime.Now;
                    // The same Guid is hashed into SHASH below. The GDPR row thus stores hashes of
                    // both the GDPR_BETEG id and this person id.
                    sz.ID_SZEMELY = id_sz;
                    sz.TEMP_BETEG = "N";
                    sz.IKIR = "N";
                    sz.MEGHALT = "N";
                    sz.ARCHIV = "N";
                    sz.PASSZIV = "N";
                    sz.IKIR = "N";
                    sz.HISCOM = "N";

                    Db.SZEMELY.Add(sz);
                    await Db.SaveChangesAsync();
                    
                    // The key is padded with spaces to 32 characters and used the same way in both
                    // hashes. BHASH is SHA1 over the id text followed by the padded key, for
                    // example "15" plus the key. SHASH is SHA1 over the Guid as nvarchar(36)
                    // followed by the padded key. String parameters travel as nvarchar, so both
                    // hashes are taken over UTF-16 bytes, and any recomputation must use the same
                    // encoding and padding.
                    SqlParameter pkey = new SqlParameter("@key", key.PadRight(32,' '));
                    SqlParameter pidsz = new SqlParameter("@id_sz", id_sz);
                    SqlParameter posszid = new SqlParameter("@osszid", gdprBeteg.ID_BETEG.ToString() + key.PadRight(32, ' '));
                    await Db.Database.ExecuteSqlRawAsync("INSERT INTO GDPR (BHASH, SHASH) VALUES (HASHBYTES('SHA1',@osszid ), HASHBYTES('SHA1', convert(nvarchar(36), @id_sz) + @key))", pkey, pidsz, posszid);
                    // Commits only after all three inserts have succeeded.
                    await transaction.CommitAsync();
                    
                    return "";
                }
                catch (Exception e)
                {
                    await transaction.RollbackAsync();
                    // The log entry takes the operator from As.GetKezelo(), not from the Id_Kezelo
                    // argument.
                    await As.LogTableInsertAsync("SaveDolgozoToBetegHash", "save", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
                    As.AltMessage = As.Cc("Nem sikerült a dolgozó mentése!");
                    return "*";
                }
                
            }
            else
            {
                BETEG be;
                // FindAsync returns a tracked entity, so the assignments below become an UPDATE on
                // save. This runs outside the try, so if no row has that id, be is null and the
                // next line throws to the caller.
                if (s.ID_BETEG != 0)
                {
                    be = await Db.BETEG.FindAsync(s.ID_BETEG);
                }
                else
                {
                    be = new BETEG();
                }
                // Also outside the try, so a null TAJ throws to the caller instead of being
                // logged.
                be.TAJ = s.TAJ.Replace(" ", "");
                be.BETEGNEME = s.BETEGNEME;
                be.BETEGNEV = s.BETEGNEV;
                be.FI_FELVIVO = Id_Kezelo;
                be.FI_KEZELO = Id_Kezelo;
                be.MODDATUM = DateTime.Now;
                be.FI_IRSZ = s.FI_IRSZ;
                be.FI_CSALALL = s.FI_CSALALL;
                be.FI_ORSZAG = s.FI_ORSZAG;
                be.FI_FEOR = s.FI_FEOR;
                be.FI_VERCSOP = s.FI_VERCSOP;
                be.LEANYNEV = s.LEANYNEV;
                be.VAROS = s.VAROS;
                be.ANYJANEV = s.ANYJANEV;
                be.SZULDAT = s.SZULDAT;
                be.MUNNEV = s.MUNNEV;
                be.MUNCIM = s.MUNCIM;
                be.HOZZATART = s.HOZZATART;
                be.SZULSULY = s.SZULSULY;
                be.HOZZATARTCIM = s.HOZZATARTCIM;
                be.FI_IRSZ = s.FI_IRSZ;
                be.FI_HAZIORV = s.FI_HAZIORV;
                be.FI_AJANLO = s.FI_AJANLO;
                be.AZ_KOD = s.AZ_KOD;
                be.MAS_TAJ = s.MAS_TAJ;
                be.TELEFON1 = s.TELEFON1;
                be.TELEFON2 = s.TELEFON2;
                be.TELEFON3 = s.TELEFON3;
                be.TASAK = s.TASAK;
                be.SZUL_HELY = s.SZUL_HELY;
                be.GPD = s.GPD;
                be.HIRLEVEL = s.HIRLEVEL;
                be.VIP = s.VIP;
                be.KOZGY_SZAM = s.KOZGY_SZAM;
                be.KOZGYOGY_ERV = s.KOZGYOGY_ERV;
                be.Street = s.Street;
                be.Jelleg = s.Jelleg;
                be.HouseNumber = s.Hsz;
                be.CIM = s.Street + " " + s.Jelleg + " " + s.Hsz;

                // Status flags are set only for a new patient; an existing patient keeps its
                // stored flags. Only a new entity needs Add, because a found one is already
                // tracked.
                if (s.ID_BETEG == 0)
                {
                    be.TEMP_BETEG = "N";
                    be.IKIR = "N";
                    be.MEGHALT = "N";
                    be.ARCHIV = "N";
                    be.PASSZIV = "N";
                    Db.BETEG.Add(be);
                }
                try
                {
                    await Db.SaveChangesAsync();
                    
                    return "";
                }
                catch (DbUpdateException exu)
                {
                    await As.LogTableInsertAsync("BetegModositSave", "save", exu.InnerException != null ? exu.InnerException.Message : exu.Message, As.GetKezelo());
                    return As.Cc("Nem sikerült a mentés!");
                }
                catch (Exception ex)
                {
                    await As.LogTableInsertAsync("BetegModositSave", "save", ex.InnerException != null ? ex.InnerException.Message : ex.Message, As.GetKezelo());
                    return As.Cc("Nem sikerült a mentés!");
                }
            }
        }

        
    }
}
