/*
 * Async data-access layer over EloDbContext for admin screens. It reads global SETUP values and
 * per-unit EGYSPARAM values, checks unit/operator rights, lists active operations (BEAVERV "I")
 * and their links to units, and toggles those links. It also queues a PUPHAX refresh request and
 * reports today's progress by counting rows in the PUPHAX tables, and it runs the SP_PUPHA_BETOLT
 * procedure. Lookups turn a missing row or a null value into a sentinel ("" or -9999) instead of
 * throwing. Failures are logged through the injected AdminService with the current operator from
 * GetKezelo, and some methods also set a popup message with SetPop.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using static Elojegyzes.Models.UserModel;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace Elojegyzes.AsyncServices
{
    /// <summary>
    /// The class keeps no state of its own beyond the context and the helper service, so each call
    /// stands alone apart from what the shared context tracks.
    /// </summary>
    public class AdminServiceAsync
    {
        readonly EloDbContext db;
        /// <summary>
        /// Helper used for error logging, the current operator id, popup messages and the
        /// KezeloKarbById query.
        /// </summary>
        readonly AdminService As;
        public AdminServiceAsync(EloDbContext Db, AdminService As)
        {
            db = Db;
            this.As = As;
        }
        /// <summary>
        /// Returns C_ERTEK of the SETUP row whose ID equals kulcs. A missing key and a stored null
        /// both give "", so callers cannot tell them apart from an empty value.
        /// </summary>
        public async Task<string> F_setupAsync(string kulcs)
        {
            GetStringRec? c = await db.SETUP
                .Where(s => s.ID == kulcs)
                .Select(s => new GetStringRec(s.C_ERTEK))
                .FirstOrDefaultAsync();
            if (c == null) return "";
            if (c.Ertek == null) return "";
            return c.Ertek;
        }
        /// <summary>
        /// Numeric counterpart reading N_ERTEK. A missing row or a null value returns -9999, so a
        /// stored value of -9999 looks the same as an absent key.
        /// </summary>
        public async Task<decimal> F_setupNAsync(string kulcs)
        {
            GetNumberRec? c = await db.SETUP
                .Where(s => s.ID == kulcs)
                .Select(s => new GetNumberRec(s.N_ERTEK))
                .FirstOrDefaultAsync();
            if (c == null) return -9999;
            if (c.Ertek == null) return -9999;
            return (decimal)c.Ertek;
        }
        /// <summary>
        /// Looks up one parameter of one unit by the pair (egyseg, kulcs). If several rows match,
        /// the query has no ordering, so the row returned is whichever one the database yields
        /// first.
        /// </summary>
        public async Task<string> GetEgysparamAsync(decimal egyseg, string kulcs)
        {
            GetStringRec? c = await db.EGYSPARAM
               .Where(p => p.IF_EGYSEG == egyseg && p.IF_PARAM == kulcs)
               .Select(p => new GetStringRec(p.Egysparam))
               .FirstOrDefaultAsync();
            if (c == null) return "";
            if (c.Ertek == null) return "";
            return c.Ertek;
        }
        /// <summary>
        /// Loads every parameter row of a unit in one query. It returns null instead of an empty
        /// list when the unit has none, so callers must null-check before calling
        /// GetEgysparValueAsync.
        /// </summary>
        public async Task<List<EgysParamRec>?> GetEgysparamAsync(decimal egyseg)
        {
            List<EgysParamRec>? list = await db.EGYSPARAM
               .Where(t => t.IF_EGYSEG == egyseg)
               .Select(t => new EgysParamRec(t.IF_EGYSEG, t.IF_PARAM, t.Egysparam, t.hparam))
               .ToListAsync();
            if (list == null) return list;
            return list.Count > 0 ? list : null;
        }
        /// <summary>
        /// Searches a list that is already loaded, typically from the method above, without
        /// touching the database. The first entry whose Kulcs matches wins, and both a missing
        /// entry and a null Ertek give "".
        /// </summary>
        public async Task<string> GetEgysparValueAsync(List<EgysParamRec> egysparam, string kulcs)
        {

            EgysParamRec? c = egysparam.Find(e => e.Kulcs == kulcs);
            if (c == null) return "";
            if (c.Ertek == null) return "";
            return c.Ertek;
        }
        /// <summary>
        /// Checks whether the operator has right kulcs in the unit. On a match it returns
        /// IF_JOGPAR, which equals kulcs, and otherwise it returns "". SingleOrDefaultAsync throws
        /// if more than one row matches, and that exception is caught, logged and also yields "".
        /// </summary>
        public async Task<string> GetEgysKezelJogAsync(decimal egyseg, decimal kezelo, string kulcs)
        {
            try
            {
                EgysKezJogRec? c = await db.EGYSKEZJOG.
                    Where(t => t.IF_EGYSEG == egyseg &&
                    t.IF_KEZELO == kezelo && t.IF_JOGPAR == kulcs)
                    .Select(t => new EgysKezJogRec(t.IF_MODUL, t.IF_JOGPAR, t.IF_KEZELO, t.IF_EGYSEG)).SingleOrDefaultAsync();
                if (c == null) return "";
                return c.If_jogpar;
            }
            catch (DbUpdateException exc)
            {
                // The inner exception's message is preferred because it usually carries the
                // database's own error text.
                await As.LogTableInsertAsync("GetEgysKezelJog", "update", exc.InnerException == null ? exc.Message : exc.InnerException.Message, As.GetKezelo());
            }
            catch (Exception exc)
            {
                await As.LogTableInsertAsync("GetEgysKezelJog", "update", exc.InnerException == null ? exc.Message : exc.InnerException.Message, As.GetKezelo());
            }
            return "";
        }
        /// <summary>
        /// Returns active operations. When egysbeav has IDs, those are excluded, so passing {5, 7}
        /// yields every active operation except IDs 5 and 7. A null or empty set returns all active
        /// operations.
        /// </summary>
        public async Task<List<BeavKodRec>> BeavatkozasokAsync(HashSet<decimal>? egysbeav = null) 
        {
            if (egysbeav != null && egysbeav.Count > 0)
            {
                return await db._BEAV
                    .Where(w => w.BEAVERV == "I" && !egysbeav.Contains(w.ID_BEAV))
                    .Select(w => new BeavKodRec(w.ID_BEAV, w.BEAVKOD, w.BEAVNEV, w.NEMETPONT, w.BEAVERV, w.FEKVOKOD, w.JELENTHETO))
                    .ToListAsync();
            }
            if (egysbeav == null || egysbeav.Count == 0)
            {
                return await db._BEAV
                    .Where(w => w.BEAVERV == "I")
                    .Select(w => new BeavKodRec(w.ID_BEAV, w.BEAVKOD, w.BEAVNEV, w.NEMETPONT, w.BEAVERV, w.FEKVOKOD, w.JELENTHETO))
                    .ToListAsync();
            }
            return await db._BEAV
                .Select(w => new BeavKodRec(w.ID_BEAV, w.BEAVKOD, w.BEAVNEV, w.NEMETPONT, w.BEAVERV, w.FEKVOKOD, w.JELENTHETO))
                .ToListAsync();
        }
        /// <summary>
        /// Inner join of unit–operation links with _BEAV for one unit. Links to operations whose
        /// BEAVERV is not "I" are dropped from the result.
        /// </summary>
        public async Task<List<EgysBeavRec>?> EgysegBeavatkozasokAsync(decimal Id_egyseg)
        {
            return await db.EGYSBEAV
                .Join(db._BEAV, egysbeav => egysbeav.IF_BEAV, beav => beav.ID_BEAV, (egysbeav, beav) => new { egysbeav, beav })
                .Where(t => t.egysbeav.IF_EGYSEG == Id_egyseg && t.beav.BEAVERV == "I")
                .Select(t => new EgysBeavRec(Id_egyseg, t.beav.ID_BEAV, t.beav.BEAVNEV, t.beav.BEAVKOD))
                .ToListAsync();
        }
        /// <summary>
        /// Works as a toggle. An existing (unit, operation) link is deleted, and otherwise one is
        /// inserted. It returns true in both cases and false only after an exception has been
        /// logged.
        /// </summary>
        public async Task<bool> EgysegBeavInsertAsync(decimal Id_egyseg, decimal Id_beav)
        {
            try
            {
                bool ret = await db.EGYSBEAV.AnyAsync(e => e.IF_EGYSEG == Id_egyseg && e.IF_BEAV == Id_beav);
                if (ret == true)
                    await db.EGYSBEAV.Where(e => e.IF_EGYSEG == Id_egyseg && e.IF_BEAV == Id_beav).ExecuteDeleteAsync();
                else
                {
                    EGYSBEAV ne = new EGYSBEAV
                    {
                        IF_EGYSEG = Id_egyseg,
                        IF_BEAV = Id_beav
                    };
                    // The insert reaches the database only through the SaveChangesAsync on the
                    // next line.
                    db.EGYSBEAV.Add(ne);
                    await db.SaveChangesAsync();
                }
                return true;
            } 
            catch (DbUpdateException exc)
            {
                await As.LogTableInsertAsync("EgysegBeavInsert", "insert", exc.InnerException == null ? exc.Message : exc.InnerException.Message, As.GetKezelo());
            }
            catch (Exception exc)
            {
                await As.LogTableInsertAsync("EgysegBeavInsert", "insert", exc.InnerException == null ? exc.Message : exc.InnerException.Message, As.GetKezelo());
            }
            return false;
        }
        /// <summary>
        /// Runs the query built by KezeloKarbById and takes the first row. It returns null both
        /// when no operator matches and when an error was logged.
        /// </summary>
        public async Task<KezeloKarbCRec?> GetKezeloById(decimal Id_Kezelo)
        {
            try
            {
                return await As.KezeloKarbById(Id_Kezelo).FirstOrDefaultAsync();
            }
            catch (DbUpdateException exc)
            {
                await As.LogTableInsertAsync("GetKezeloById", "select", exc.InnerException == null ? exc.Message : exc.InnerException.Message, As.GetKezelo());
            }
            catch (Exception exc)
            {
                await As.LogTableInsertAsync("GetKezeloById", "select", exc.InnerException == null ? exc.Message : exc.InnerException.Message, As.GetKezelo());
            }
            return null;
        }
        /// <summary>
        /// Only records a request row for the PUPHAX update and sets a popup. No download happens
        /// in this method. It returns "" on success and "*" on failure.
        /// </summary>
        public async Task<string> PuhpaDownloadAsync()
        {
            try
            {
                EESZT_KOMMUNIKACIO ec = new EESZT_KOMMUNIKACIO();
                ec.FI_KEZELO = 1;
                ec.KULDENDO = "I";
                ec.KOMM_TIPUS = "X509";
                ec.MODUL = "SELF";
                ec.FUGGVENY = "puphaxUpdate";
                ec.EESZT_USER = "X509";
                // Local time is used, which matches the DateTime.Today cutoff in
                // PuphaRefreshAsync, so a request made today is counted there.
                ec.KERES_DATUM = DateTime.Now;

                db.EESZT_KOMMUNIKACIO.Add(ec);
                await db.SaveChangesAsync();
                As.SetPop("A folyamat elindult!");

            }
            catch (Exception exc)
            {
                As.SetPop("Nem sikerült a folyamat!");
                await As.LogTableInsertAsync("ExtrajogSave", "delete", exc.InnerException == null ? exc.Message : exc.InnerException.Message, As.GetKezelo());
                return "*";
            }
            return "";
        }
        /// <summary>
        /// Builds today's PUPHAX load status. listalap holds today's SELF puphaxUpdate requests.
        /// list holds today's TOR getNyilvantartas rows whose KERES starts with "PUPHAX|". Each
        /// entry gets the table name from KERES and the current row count of that table, and the
        /// first entry is marked done when the first request's answer is "OK".
        /// </summary>
        public async Task<List<PuphaRefreshClass>> PuphaRefreshAsync()
        {
            // Midnight of today; the strict > below leaves out rows stamped exactly at midnight.
            DateTime ldt = DateTime.Today;
            List<PuphaRefreshClass> listalap = await db.EESZT_KOMMUNIKACIO
                .Where(x => x.MODUL == "SELF" && x.FUGGVENY == "puphaxUpdate" && x.KERES_DATUM > ldt)
                .Select(x => new PuphaRefreshClass(x.KERES, x.VALASZ ?? "", 0))
                .ToListAsync();

            List<PuphaRefreshClass> list = await db.EESZT_KOMMUNIKACIO
               .Where(x => x.MODUL == "TOR" && x.FUGGVENY == "getNyilvantartas" && x.KERES.StartsWith("PUPHAX|") && x.KERES_DATUM > ldt)
               .Select(x => new PuphaRefreshClass(x.KERES, x.VALASZ ?? "", 0))
               .ToListAsync();
            // The sort runs in memory by the answer text, which decides which entry sits at index
            // 0 and so which one can receive the Kesz mark.
            list = list
                .OrderBy(x => x.Valasz)
                .ToList();

            for (int i = 0; i < list.Count; i++)
            {
                // Torzs starts out holding the KERES text. For "PUPHAX|PUPHAX_TERMEK", parts[1] is
                // "PUPHAX_TERMEK", so Torzs becomes that name and Rekord becomes the row count of
                // PUPHAX_TERMEK.
                string[] parts = list[i].Torzs.Split('|');
                if (parts.Length >= 2)
                {
                    list[i].Torzs = parts[1];
                    if (parts[1] == "PUPHAX_NICHE")
                        list[i].Rekord = await db.PUPHAX_NICHE.Select(d => d).CountAsync();
                    if (parts[1] == "PUPHAX_KATEGTAM")
                        list[i].Rekord = await db.PUPHAX_KATEGTAM.Select(d => d).CountAsync();
                    if (parts[1] == "PUPHAX_TERMEK")
                        list[i].Rekord = await db.PUPHAX_TERMEK.Select(d => d).CountAsync();
                    if (parts[1] == "PUPHAX_BNOKODOK")
                        list[i].Rekord = await db.PUPHAX_BNOKODOK.Select(d => d).CountAsync();
                    if (parts[1] == "PUPHAX_TAMALAP")
                        list[i].Rekord = await db.PUPHAX_TAMALAP.Select(d => d).CountAsync();
                    if (parts[1] == "PUPHAX_BNOHOZZAR")
                        list[i].Rekord = await db.PUPHAX_BNOHOZZAR.Select(d => d).CountAsync();
                    if (parts[1] == "PUPHAX_ATCKONYV")
                        list[i].Rekord = await db.PUPHAX_ATCKONYV.Select(d => d).CountAsync();
                    if (parts[1] == "PUPHAX_ORVOSOK")
                        list[i].Rekord = await db.PUPHAX_ORVOSOK.Select(d => d).CountAsync();
                    if (parts[1] == "PUPHAX_KODSZOTAR")
                        list[i].Rekord = await db.PUPHAX_KODSZOTAR.Select(d => d).CountAsync();
                    if (parts[1] == "PUPHAX_EUINDIKACIOK")
                        list[i].Rekord = await db.PUPHAX_EUINDIKACIOK.Select(d => d).CountAsync();
                    if (parts[1] == "PUPHAX_CEGEK")
                        list[i].Rekord = await db.PUPHAX_CEGEK.Select(d => d).CountAsync();
                    if (parts[1] == "PUPHAX_SZAKVKODOK")
                        list[i].Rekord = await db.PUPHAX_SZAKVKODOK.Select(d => d).CountAsync();
                    if (parts[1] == "PUPHAX_KIINTOR")
                        list[i].Rekord = await db.PUPHAX_KIINTOR.Select(d => d).CountAsync();
                    if (parts[1] == "PUPHAX_BRAND")
                        list[i].Rekord = await db.PUPHAX_BRAND.Select(d => d).CountAsync();
                    if (parts[1] == "PUPHAX_EUHOZZAR")
                        list[i].Rekord = await db.PUPHAX_EUHOZZAR.Select(d => d).CountAsync();
                    if (parts[1] == "PUPHAX_EUJOGHOZZAR")
                        list[i].Rekord = await db.PUPHAX_EUJOGHOZZAR.Select(d => d).CountAsync();
                    if (parts[1] == "PUPHAX_KIHIRDETES")
                        list[i].Rekord = await db.PUPHAX_KIHIRDETES.Select(d => d).CountAsync();
                    if (parts[1] == "PUPHAX_ISOKONYV")
                        list[i].Rekord = await db.PUPHAX_ISOKONYV.Select(d => d).CountAsync();
                    if (parts[1] == "PUPHAX_EUPONTOK")
                        list[i].Rekord = await db.PUPHAX_EUPONTOK.Select(d => d).CountAsync();
                }
            }
            // listalap is unordered, so listalap[0] is whichever of today's requests the database
            // returns first. Only list[0] ever receives the "I" mark.
            if (listalap.Count > 0 && listalap[0].Valasz == "OK" && list.Count > 0)
                list[0].Kesz = "I";
            return list;
        }
        /// <summary>
        /// Runs the stored procedure SP_PUPHA_BETOLT in a single batch and returns true on success.
        /// SqlException and any other exception are handled the same way, with a popup, a log entry
        /// and a false result.
        /// </summary>
        public async Task<bool> ExecutePuphaBetoltAsync()
        {
            try
            {
                // The SET statements fix these session options for the batch, so the procedure
                // runs under them whatever the connection's defaults are.
                string rawSql = @"
                    SET ANSI_WARNINGS ON;
                    SET ANSI_NULLS ON;
                    SET ANSI_PADDING ON;
                    SET QUOTED_IDENTIFIER ON;
                    EXEC dbo.SP_PUPHA_BETOLT;";

                // The batch has no parameters and uses the context's default command timeout.
                await db.Database.ExecuteSqlRawAsync(rawSql);
                return true;
            }
            catch (SqlException exc)
            {
                As.SetPop("Nem sikerült a pupha betoltés!");
                await As.LogTableInsertAsync("ExecutePuphaBetoltAsync", "pupha", exc.Message, As.GetKezelo());
            }
            catch (Exception exc)
            {
                As.SetPop("Nem sikerült a pupha betoltés!");
                await As.LogTableInsertAsync("ExecutePuphaBetoltAsync", "pupha", exc.Message, As.GetKezelo());
            }
            return false;
        }
    }
}
