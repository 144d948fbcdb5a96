/*
 * Reads worker, ID-document-type and postal-code records through EloDbContext, and saves worker
 * records with a link from each saved worker to a patient record. The lookups share one pattern: a
 * single LINQ query, and on any exception a log entry through As.LogTableInsert under the method
 * name and the handler from As.GetKezelo, then null or an empty list instead of a throw.
 * SaveDolgozo writes the FE_MUNKAVALLALO row first and then picks a patient-linking path.
 * SaveDolgozoToBetegHash creates the patient, its person record and its GDPR hash row in one
 * transaction. Failures reach the caller through As.AltMessage and a return of 0, and success sets
 * Tarolo.PopupMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elojegyzes.Bll;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Elojegyzes.Models.Fesz;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System.Data;

namespace Elojegyzes
{
    public partial class FESZService
    {

        /// <summary>
        /// One context is shared by all methods, and each SaveChanges call on it flushes every
        /// change it tracks, including changes made by another method of this class.
        /// </summary>
        private readonly EloDbContext Db;
        /// <summary>
        /// Supplies logging (DbLog, LogTableInsert), new key values (GetIdOszto), setup values
        /// (F_setup), message text (N) and the AltMessage error text that the save methods set and
        /// read.
        /// </summary>
        public readonly AdminService As;
        private readonly ElojegyzesService es;
        public readonly UserService us;
        public readonly BetegService Bs;



        public FESZService(EloDbContext Db, AdminService As, ElojegyzesService es, UserService userService, BetegService Bs)
        {
            this.Db = Db;
            this.As = As;
            this.es = es;
            this.us = userService;
            this.Bs = Bs;
        }

        /// <summary>
        /// Passes message text through As.N; the save methods use it for both their success and
        /// failure texts.
        /// </summary>
        public string Cc(string ertek)
        {
            return As.N(ertek);
        }


        public IgazolvanyTipus GetIgTipus(int id)
        {
            try
            {

                // Only non-archived types (ARCHIV == "N") match; an unknown or archived id yields
                // null, as does a logged exception.
                return Db.PACIENS_IGAZOLVANY_TIPUS.Where(p => p.ARCHIV == "N" && p.ID_IGAZOLVANY_TIPUS == id).Select(p => new IgazolvanyTipus(p.TIPUS, p.DEFAULT_TIPUS)).FirstOrDefault();
            }
            catch (DbUpdateException dbuex)
            {
                As.LogTableInsert("GetIgTipus", "select", dbuex.InnerException?.Message ?? dbuex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetIgTipus", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            return null;
        }

        public IrszToVaros GetIrszToVaros(int id)
        {
            try
            {

                // Maps a postal-code row id to its place name (HELY); archived rows are excluded
                // and a miss returns null.
                return Db._IRSZ.Where(p => p.ARCHIV == "N" && p.ID_IRSZ == id).Select(p => new IrszToVaros(p.HELY)).FirstOrDefault();
            }
            catch (DbUpdateException dbuex)
            {
                As.LogTableInsert("GetIrszToVaros", "select", dbuex.InnerException?.Message ?? dbuex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetIrszToVaros", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            return null;
        }

        public List<GetNumberRec> GetIdDolgozo(int id)
        {
            // _s is a Func, not an Expression, so Where binds to Enumerable.Where: the
            // FE_MUNKAVALLALO rows are enumerated and filtered by FI_BETEG in memory.
            Func<FE_MUNKAVALLALO, bool> _s = (p) => p.FI_BETEG == id;
            try
            {
                return Db.FE_MUNKAVALLALO.Where(_s).Select((p) => new GetNumberRec(p.ID_MUNKAVALLALO)).ToList();
            }
            catch (DbUpdateException dbuex)
            {
                As.LogTableInsert("GetIdDolgozo", "select", dbuex.InnerException?.Message ?? dbuex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetIdDolgozo", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            // On error an empty list is returned, the same result as a patient with no linked
            // workers.
            return new List<GetNumberRec>();
        }

        public GetIntRec GetIgazolvanyTipDefault()
        {
            try
            {
                // No ARCHIV filter here; if several rows carry DEFAULT_TIPUS "I", the first one
                // the database returns is used.
                return Db.PACIENS_IGAZOLVANY_TIPUS.Where(p => p.DEFAULT_TIPUS == "I").Select(p => new GetIntRec(p.ID_IGAZOLVANY_TIPUS)).FirstOrDefault();
            }
            catch (DbUpdateException dbuex)
            {
                As.LogTableInsert("GetIgazolvanyTipDefault", "select", dbuex.InnerException?.Message ?? dbuex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetIgazolvanyTipDefault", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            return null;
        }

        public string GetIgazolvanyTip(int id)
        {
            try
            {
                // Returns the TIPUS code for a row with this id whether archived or not; null when
                // absent or after a logged error.
                return Db.PACIENS_IGAZOLVANY_TIPUS.Where(p => p.ID_IGAZOLVANY_TIPUS == id).Select(p => p.TIPUS).FirstOrDefault();
            }
            catch (DbUpdateException dbuex)
            {
                As.LogTableInsert("GetIgazolvanyTip", "select", dbuex.InnerException?.Message ?? dbuex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetIgazolvanyTip", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// Returns the linked patient id (FI_BETEG) on success and 0 on failure; id_kezelo and
        /// id_egyseg are only passed on to the patient-linking methods.
        /// </summary>
        public decimal SaveDolgozo(FeszMunkavallaloRec dolgozo, decimal id_kezelo, int id_egyseg)
        {

            decimal ret = 0;
            bool novel = false;
            // The type record decides below whether AZ_KOD is copied.
            var TipusRec = GetIgTipus(dolgozo.FI_IGAZOLVANY_TIPUS.Value);
            var item = new FE_MUNKAVALLALO();
            // A nonzero ID_MUNKAVALLALO means update: Find returns the tracked row, so the
            // assignments below become an UPDATE. Zero means insert with a key from As.GetIdOszto,
            // which is also written back into dolgozo so the caller sees the new id.
            if (dolgozo.ID_MUNKAVALLALO != 0)
            {
                ret = dolgozo.ID_MUNKAVALLALO;
                item = Db.FE_MUNKAVALLALO.Find(ret);
            }
            else
            {
                ret = (decimal)As.GetIdOszto("FE_MUNKAVALLALO", "ID_MUNKAVALLALO");
                novel = true;
                dolgozo.ID_MUNKAVALLALO = ret;
            }

            item.ID_MUNKAVALLALO = ret;
            // Spaces are stripped, e.g. "123 456 789" becomes "123456789".
            item.TAJ = dolgozo.TAJ.Replace(" ", "");
            item.NEV = dolgozo.NEV;
            item.SZULHELY = dolgozo.SZULHELY;
            item.ANYJANEVE = dolgozo.ANYJANEVE;
            item.SZULNEV = dolgozo.SZULNEV;
            item.NEME = dolgozo.NEME;
            item.TELEFON1 = dolgozo.TELEFON1;
            item.TELEFON2 = dolgozo.TELEFON2;
            item.EMAIL1 = dolgozo.EMAIL1;
            item.EMAIL2 = dolgozo.EMAIL2;
            item.ALVAROS = dolgozo.ALVAROS;
            item.ALCIM = dolgozo.ALCIM;
            item.IDVAROS = dolgozo.IDVAROS;
            item.IDCIM = dolgozo.IDCIM;
            item.ANAMNEZIS_APA = dolgozo.ANAMNEZIS_APA;
            item.ANAMNEZIS_ANYA = dolgozo.ANAMNEZIS_ANYA;
            item.ANAMNEZIS_TESTVER = dolgozo.ANAMNEZIS_TESTVER;
            item.JOGOSITVANY = dolgozo.JOGOSITVANY;
            item.KATOMAI_SZOLG = dolgozo.KATOMAI_SZOLG;
            item.FI_IRSZ_ALL = dolgozo.FI_IRSZ_ALL;
            item.FI_IRSZ_ID = dolgozo.FI_IRSZ_ID;
            item.FI_BETEG = dolgozo.FI_BETEG;
            item.OORSZI_SZAZ = dolgozo.OORSZI_SZAZ;
            item.REHAB = dolgozo.REHAB;
            item.KILEPES = dolgozo.KILEPES;
            item.BELEPES = dolgozo.BELEPES;
            item.SZULDAT = dolgozo.SZULDAT;
            item.OORSZI_DATUM = dolgozo.OORSZI_DATUM;
            item.ANTI_HB = dolgozo.ANTI_HB;
            item.ANAMNEZIS_APA_HALOTT = dolgozo.ANAMNEZIS_APA_HALOTT;
            item.ANAMNEZIS_ANYA_HALOTT = dolgozo.ANAMNEZIS_ANYA_HALOTT;
            item.ANAMNEZIS_TESTVER_HALOTT = dolgozo.ANAMNEZIS_TESTVER_HALOTT;
            item.torzsszam = dolgozo.torzsszam;
            item.anamn_megj = dolgozo.anamn_megj;
            item.FI_CSALALL = dolgozo.FI_CSALALL;
            item.PALYAZOSZAM = dolgozo.PALYAZOSZAM;
            item.ANAMNEZIS_CSALAD = dolgozo.ANAMNEZIS_CSALAD;
            item.ANAMNEZIS_CSALAD_HALOTT = dolgozo.ANAMNEZIS_CSALAD_HALOTT;
            // AZ_KOD is taken from FI_TAJTIP only for type "I"; for other types an existing row
            // keeps its stored AZ_KOD and a new row keeps the entity's default.
            if (TipusRec.Tipus == "I") {
                item.AZ_KOD = dolgozo.FI_TAJTIP;
            }
            item.IGAZOLVANY = dolgozo.IGAZOLVANY;
            item.FI_IGAZOLVANY_TIPUS = dolgozo.FI_IGAZOLVANY_TIPUS;
            item.FI_ORSZAG = dolgozo.FI_ORSZAG;
            item.FI_TAJTIP = dolgozo.FI_TAJTIP;
           
            // Only a new entity is added; a Find-loaded one is already tracked.
            if (novel)
            {
                Db.FE_MUNKAVALLALO.Add(item);
            }
            try
            {
                // The entity is logged as JSON before SaveChanges, so a log entry alone does not
                // show that the save succeeded.
                As.DbLog("FE_MUNKAVALLALO|" + ret.ToString(), "SAVE", JsonConvert.SerializeObject(item), "SaveDolgozo");
                Db.SaveChanges();
                // The success popup is set once the worker row is stored and before patient
                // linking, so it can stand alongside an AltMessage set later by the linking step.
                Tarolo.PopupMessage = Cc("Siker");
                // A worker that already has a patient id goes to SaveDolgozoToBeteg. Otherwise the
                // setup value "Adatbázis szétválasztása (hash)" equal to "I" selects the hash
                // path, and any other value falls back to SaveDolgozoToBeteg.
                if (dolgozo.FI_BETEG!=null) {
                    dolgozo.FI_BETEG = SaveDolgozoToBeteg(item, dolgozo.HMEGJ, id_kezelo, id_egyseg);
                } else if (As.F_setup("Adatbázis szétválasztása (hash)") == "I") {
                    dolgozo.FI_BETEG = SaveDolgozoToBetegHash(item, dolgozo.HMEGJ, id_kezelo, id_egyseg);
                } else { 
                    dolgozo.FI_BETEG = SaveDolgozoToBeteg(item, dolgozo.HMEGJ, id_kezelo, id_egyseg);
                }

                // A non-empty AltMessage here skips this return and ends at return 0. An example
                // is -1 from SaveDolgozoToBetegHash together with its failure text. The worker row
                // saved above is kept either way.
                if(As.AltMessage==null || As.AltMessage == "")
                return dolgozo.FI_BETEG!=null ? dolgozo.FI_BETEG.Value : 0;
            }
            catch (DbUpdateException dbuex)
            {
                // Failures from the worker save or from the linking calls end here: the error is
                // logged, AltMessage is set and 0 is returned.
                As.LogTableInsert("SaveDolgozo", "save", dbuex.InnerException?.Message ?? dbuex.Message, As.GetKezelo());
                As.AltMessage = Cc("Nem sikerült a dolgozó mentése!");
            }
            catch (Exception ex)
            {
                As.LogTableInsert("SaveDolgozo", "save", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                As.AltMessage = Cc("Nem sikerült a dolgozó mentése!");
            }
            return 0;
        }

        /// <summary>
        /// Creates a patient for the worker inside one transaction and returns the new ID_BETEG, or
        /// -1 after rollback with AltMessage set.
        /// </summary>
        public decimal SaveDolgozoToBetegHash(FE_MUNKAVALLALO dolgozo, string hmegj, decimal id_kezelo, int id_egyseg)
        {

            decimal ret = -1;
            using (var tr = Db.Database.BeginTransaction())
            {
                try
                {
                    // The random GUID becomes the SZEMELY key and also feeds the SHASH value
                    // below.
                    var randomId = Guid.NewGuid();
                    var rndKey = "HASH_KEY_PLACEHOLDER";
                    GDPR_BETEG gb = new GDPR_BETEG();
                    // The empty GDPR_BETEG is saved first so that its ID_BETEG can be read for the
                    // hash and the worker link.
                    Db.GDPR_BETEG.Add(gb);
                    As.DbLog("GDPR_BETEG|", "Add", JsonConvert.SerializeObject(gb), "SaveDolgozoToBetegHash");
                    Db.SaveChanges();
                    var sz = new SZEMELY();
                    sz.TAJ = dolgozo.TAJ;
                    sz.BETEGNEV = dolgozo.NEV;
                    sz.SZUL_HELY = dolgozo.SZULHELY;
                    sz.ANYJANEV = dolgozo.ANYJANEVE;
                    sz.LEANYNEV = dolgozo.SZULNEV;
                    sz.BETEGNEME = dolgozo.NEME;
                    sz.TELEFON1 = dolgozo.TELEFON1;
                    sz.TELEFON2 = dolgozo.TELEFON2;
                    sz.VAROS = dolgozo.ALVAROS;
                    sz.CIM = dolgozo.ALCIM;
                    sz.FI_IRSZ = dolgozo.FI_IRSZ_ALL;
                    // SZULDAT.Value throws when the birth date is empty, and that rolls back the
                    // whole patient creation. Formatting to yyyy.MM.dd and parsing back drops the
                    // time, e.g. 1980-05-17 14:30 becomes 1980-05-17 00:00; Parse uses the current
                    // culture.
                    var szuldat = dolgozo.SZULDAT.Value;
                    var convDat = DateTime.Parse(szuldat.ToString("yyyy.MM.dd"));
                    sz.SZULDAT = convDat;
                    sz.FI_CSALALL = dolgozo.FI_CSALALL;
                    sz.AZ_KOD = dolgozo.AZ_KOD;
                    sz.FI_ORSZAG = dolgozo.FI_ORSZAG;
                    sz.MODDATUM = DateTime.Now;
                    sz.FI_FELVIVO = id_kezelo;
                    sz.FI_KEZELO = id_kezelo;
                    sz.ID_SZEMELY = randomId;
                    sz.HISCOM = "N";
                    // ARCHIV and PASSZIV are set to "N" only when the new entity has no value yet.
                    if(sz.ARCHIV==null) sz.ARCHIV = "N";
                    if (sz.PASSZIV==null) sz.PASSZIV = "N";
                    Db.SZEMELY.Add(sz);
                    As.DbLog("SZEMELY|", "Add", JsonConvert.SerializeObject(sz), "SaveDolgozoToBetegHash");
                    Db.SaveChanges();
                    // PadRight brings rndKey to at least 32 characters with trailing spaces, and
                    // the same padded key is appended in both hashes.
                    var p0 = new SqlParameter("@key", rndKey.PadRight(32, ' '));
                    var p1 = new SqlParameter("@id_sz", randomId);
                    var p2 = new SqlParameter("@osszid", gb.ID_BETEG.ToString() + rndKey.PadRight(32, ' '));
                    // BHASH is SHA-1 over the patient id text plus the key, e.g. "1234" followed
                    // by the padded key for ID_BETEG 1234. SHASH is SHA-1 over the 36-character
                    // GUID text plus the key. ExecuteSqlRaw runs inside the open transaction.
                    Db.Database.ExecuteSqlRaw("INSERT INTO GDPR (BHASH, SHASH) VALUES (HASHBYTES('SHA1',@osszid ), HASHBYTES('SHA1', convert(nvarchar(36), @id_sz) + @key))", p0, p1, p2);
                    // The worker is re-read by id and its FI_BETEG is set to the new patient
                    // inside the transaction, so a rollback also undoes the link. If no row
                    // matches, the patient is still created.
                    var fef = Db.FE_MUNKAVALLALO.FirstOrDefault(x => x.ID_MUNKAVALLALO == dolgozo.ID_MUNKAVALLALO);
                    if (fef != null)
                    {
                        fef.FI_BETEG = gb.ID_BETEG;
                        As.DbLog("FE_MUNKAVALLALO|" + dolgozo.ID_MUNKAVALLALO, "save", JsonConvert.SerializeObject(fef), "SaveDolgozoToBetegHash-fi_beteg-save");
                        Db.SaveChanges();
                    }
                    tr.Commit();
                    ret = gb.ID_BETEG;
                }
                catch (Exception ex)
                {
                    // Rollback discards the GDPR_BETEG, SZEMELY, GDPR and link changes; the worker
                    // row saved earlier by SaveDolgozo lies outside this transaction and stays.
                    tr.Rollback();
                    As.LogTableInsert("SaveDolgozoToBetegHash", "save", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                    ret = -1;
                    As.AltMessage = Cc("Nem sikerült a dolgozó mentése!");
                }
            }
            return ret;
        }
    }
}
