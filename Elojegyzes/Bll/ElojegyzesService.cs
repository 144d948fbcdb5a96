/*
 * Reads active units, a patient's history episodes and open-episode status through the injected EF
 * Core context, and creates new history episodes. Each query method catches any exception, logs
 * the inner exception's message if there is one (otherwise the exception's own) through
 * As.LogTableInsert with the handler from As.GetKezelo, and returns null, so callers must treat
 * null as failure rather than as an empty result. SetNewHistory takes its id from
 * uService.GetIdOszto, then saves a HISTORY row and a JAROBETEG row in two separate SaveChanges
 * calls, returning -1 if either fails. InsFogBeavatk grows a list that the caller holds and passes
 * back on each call.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using static Elojegyzes.Data.Tarolo;
using static Elojegyzes.Models.Model;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using System.Linq.Expressions;

namespace Elojegyzes.Bll
{
    public partial class ElojegyzesService
    {
        private readonly UserService uService;
        /// <summary>
        /// Used here for error logging (LogTableInsert), the current handler id (GetKezelo) and
        /// message text (Cc).
        /// </summary>
        private readonly AdminService As;
        private readonly EmailService em;
        /// <summary>
        /// The context is exposed publicly, so callers share the same change tracker that these
        /// methods save through.
        /// </summary>
        public EloDbContext Db { get; }
        public ElojegyzesService(EloDbContext db, UserService uservice, AdminService As, EmailService em)
        {
            Db = db;
            uService = uservice;
            this.As = As;
            this.em = em;
        }

        public List<EgysegRecord> GetEgysegRendido()
        {
            try
            {
                // Same as GetEgyseg, but units whose RENDSZERTIPUS is "F" are also excluded.
                return Db.EGYSEG.Where(t => t.AKTIVEGYSEG == "I" && t.RENDSZERTIPUS != "F")
                                     .Select(t => new EgysegRecord(t.ID_EGYSEG, t.EGYSEGNEV, t.BELSOKOD, t.AKTIVEGYSEG, t.JELENTOKOD)).ToList();
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("GetEgysegRendido", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetEgysegRendido", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            // Reached only after an exception has been logged; the caller gets null, not an empty
            // list.
            return null;
        }
        public List<EgysegRecord> GetEgyseg()
        {
            try
            {
                return Db.EGYSEG.Where(t => t.AKTIVEGYSEG == "I")
                                     .Select(t => new EgysegRecord(t.ID_EGYSEG, t.EGYSEGNEV, t.BELSOKOD, t.AKTIVEGYSEG, t.JELENTOKOD)).ToList();
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("GetEgyseg", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetEgyseg", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            return null;
        }
        public List<EgysegClass> GetEgyseg0()
        {
            try
            {
                // Same filter as GetEgyseg; only the projected type differs (EgysegClass instead
                // of EgysegRecord).
                return Db.EGYSEG.Where(t => t.AKTIVEGYSEG == "I")
                                   .Select(t => new EgysegClass(t.ID_EGYSEG, t.EGYSEGNEV, t.BELSOKOD, t.AKTIVEGYSEG, t.JELENTOKOD)).ToList();
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("GetEgyseg0", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetEgyseg0", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            return null;
        }
        public List<EgysegRecord> GetEgysegId(int id)
        {
            try
            {
                // Gives an empty list when the id does not exist or the unit is not active ("I").
                return Db.EGYSEG.Where(t => t.AKTIVEGYSEG == "I" && t.ID_EGYSEG == id)
                                .Select(t => new EgysegRecord(t.ID_EGYSEG, t.EGYSEGNEV, t.BELSOKOD, t.AKTIVEGYSEG, t.JELENTOKOD)).ToList();
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("GetEgysegId", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetEgysegId", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            return null;
        }
        
        public List<Proba_Esem> GetProbaEsem(string taj)
        {
            try
            {
                // Joins HISTORY to BETEG on FI_BETEG = ID_BETEG and keeps rows whose patient has
                // the given TAJ. An episode with no TAVOZASIDO gets the current time as its
                // departure. The anonymous projection runs in the database; Proba_Esem is built
                // only after ToList, so its constructor stays out of the SQL translation.
                return Db.HISTORY
                    .Join(
                        Db.BETEG,
                        history => history.FI_BETEG,
                        beteg => beteg.ID_BETEG,
                        (history, beteg) => new { history, beteg }
                    )
                    .Where(h => h.beteg.TAJ == taj)
                    .Select(r => new
                    {
                        r.beteg.ID_BETEG,
                        r.history.ID_HISTORY,
                        betegnev = r.beteg.BETEGNEV,
                        r.beteg.SZULDAT,
                        r.history.ERKEZESIDO,
                        tav = r.history.TAVOZASIDO ?? DateTime.Now,
                        r.beteg.TAJ
                    })
                    .ToList()
                    .Select(r => new Proba_Esem(
                        r.ID_BETEG,
                        r.ID_HISTORY,
                        r.betegnev,
                        r.SZULDAT,
                        r.ERKEZESIDO,
                        r.tav,
                        r.TAJ)).ToList();
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("GetProbaEsem", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetProbaEsem", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            return null;
        }
        public List<BetegListaRec> GetBetegLista(BetegSzuresRec szures)
        {
            return null;
        }
        public string GetVanNyitottEsemeny(int id, int beteg)
        {
            try
            {
                // The int arguments are cast to decimal to match the FI_ columns. Example: patient
                // 5 with one HISTLEZARVA "N" row in unit 3 gives a count of 1, so the message is
                // returned. With no such row the method returns "ok", and after a logged exception
                // it returns null.
                if (Db.HISTORY.Where(h => h.FI_EGYSEG == (decimal)id && h.HISTLEZARVA == "N" && h.FI_BETEG == (decimal)beteg)
                    .Select(h => new { id = h.ID_HISTORY }).ToList().Count > 0)
                {
                    return As.Cc("Van nyitott esemény! Nem lehet újat nyitni.");
                }
                return "ok";
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("GetVanNyitottEsemeny", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetVanNyitottEsemeny", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            return null;
        }
        public int SetNewHistory(NewHistRec newHistRec, decimal kezelo)
        {
            // The id is allocated before the try block, so an exception from GetIdOszto reaches
            // the caller instead of turning into -1.
            int res = uService.GetIdOszto("HISTORY", "ID_HISTORY");
            try
            {
                // HISTLEZARVA "N" makes the new episode count as open in GetVanNyitottEsemeny. The
                // handler, creator and modifier fields come from the static UserAdat.Id_kezelo.
                // The kezelo parameter is used only for logging.
                HISTORY hist = new HISTORY()
                {
                    ID_HISTORY = res,
                    FI_BETEG = newHistRec.Fi_Beteg,
                    FI_EGYSEG = newHistRec.Fi_Egyseg,
                    FI_KEZELOORVOS = newHistRec.Fi_Kezelo,
                    FI_KEZELO = UserAdat.Id_kezelo,
                    FI_FELVIVO = UserAdat.Id_kezelo,
                    HISTTIPUS = "J",
                    HISTLEZARVA = "N",
                    MODDATUM = DateTime.Now,
                    ERKEZESIDO = newHistRec.Erkido,
                    FI_MODOSITO = UserAdat.Id_kezelo
                };
                try
                {
                    Db.HISTORY.Add(hist);
                    Db.SaveChanges();
                    // After the save, res is read back from the entity, so it reflects the
                    // ID_HISTORY the context holds.
                    res = (int)hist.ID_HISTORY;
                }
                catch (DbUpdateException ex)
                {
                    // These failures are logged under the labels "GetHistlezarva" and "select".
                    As.LogTableInsert("GetHistlezarva", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                    res = -1;
                }
                catch (Exception ex)
                {
                    As.LogTableInsert("GetHistlezarva", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                    res = -1;
                }
                // The JAROBETEG row is added only when the HISTORY save succeeded, i.e. res is not
                // -1.
                if (res > -1)
                {
                    try
                    {
                        // IF_JAROBETEG carries the new history id, linking the two rows one to
                        // one; NAPLOSZAM starts at 0.
                        Db.JAROBETEG.Add(new JAROBETEG() { IF_JAROBETEG = res, NAPLOSZAM = 0, FI_KEZELO = UserAdat.Id_kezelo, MODDATUM = DateTime.Now });
                        Db.SaveChanges();
                        // If the first Add fails, the HISTORY entity stays tracked by the shared
                        // context, so it is included again in this SaveChanges.
                        res = (int)hist.ID_HISTORY;
                    }
                    catch (DbUpdateException ex)
                    {
                        As.LogTableInsert("SetNewHistory", "jarobeteg insert", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                        res = -1;
                    }
                    catch (Exception ex)
                    {
                        As.LogTableInsert("SetNewHistory", "jarobeteg insert", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                        res = -1;
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the two inner blocks, such as errors while building the
                // entity.
                As.LogTableInsert("SetNewHistory", "jarobeteg insert", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                res = -1;
            }
            // Returns the new ID_HISTORY on success, otherwise -1.
            return res;
        }
        /// <summary>
        /// Appends one SetFogBeavatkRec built from t1 to t14 in that order and returns the same
        /// list instance it was given. When bfog is null, it starts from new Beav().bfog() instead.
        /// </summary>
        public List<SetFogBeavatkRec> InsFogBeavatk(List<SetFogBeavatkRec> bfog, long t1, long t2, long t3, string t4, long t5, int t6, string t7, string t8, string t9, long t10, string t11, string t12, string t13, string t14)
        {
            if (bfog == null)
            {
                bfog = new Beav().bfog();
            }
            // Example: passing in a list of two records returns that same list, now holding three,
            // with the new record last.
            bfog.AddRange(new List<SetFogBeavatkRec>() { new SetFogBeavatkRec(t1,t2,t3,t4,t5,t6,t7,t8,t9,t10,t11,t12,t13,t14) });
            return bfog;
        }
        public List<SaveBeavatkRec> dfog()
        {
            // Returns a new empty list on every call, so it holds no state between calls.
            return new List<SaveBeavatkRec>();
        }
    }
}
