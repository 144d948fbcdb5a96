/*
 * Reads and maintains an operator's role groups and rights for UserService, working on db and
 * reporting failures through As.LogTableInsert. JogcsoportCheck deletes a role group only when no
 * right items and no operators refer to it. GetJogtetelFirstAsync builds a role group's rights
 * from two join paths. GetKezSzerep and its async twin list an operator's role groups in one unit.
 * GetKezeloActualSzerep and GetKezeloActualJogok start from GetJogtetelActual, merge
 * GetJogtetelAdd and then GetJogtetelKivetel into it by kod and modul, and sort by kod. Failures
 * in these methods are logged and returned as an empty result or a message, not thrown.
 */
using Elojegyzes.Data.Entities;
using static Elojegyzes.Models.UserModel;
using Microsoft.AspNetCore.Authentication;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static System.Net.Mime.MediaTypeNames;

namespace Elojegyzes
{
    public partial class UserService
    {
        /// kezelő létezik-e(jogcsoport)
        public string JogcsoportCheck(int id)
        {
            // An empty return means the group was deleted. Any other string is either the
            // collected reasons for refusing or an error text, so callers must test for "" rather
            // than for a success flag.
            try
            {
                string retStr = "";
                // Both reference checks run before anything is removed, and their texts are
                // joined. A group that has right items and is also assigned to an operator gets
                // both messages, separated by the <br>.
                if (db.JOGTETELEK.Where(s => s.FI_JOGCSOPORT == id).Select(s => s.ID_JOGTETELEK).Count() > 0)
                {
                    retStr = $"{As.N("vanjogtetel")}<br>"; 
                }
                if (db.KEZELO.Where(k => k.FI_JOGCSOPORT == id).Select(k => k.ID_KEZELO).Count() > 0)
                {
                    retStr += $"{As.N("vanjogcsoportkezelohoz")}"; 
                }
                if (retStr == "")
                {
                    // The int id is cast to decimal so it matches the key type that Find is given.
                    var entity = db.JOGCSOPORT.Find((decimal)id);
                    if (entity == null)
                    {
                        return "Nincs ilyen jogcsoport.";
                    }

                    db.JOGCSOPORT.Remove(entity);
                    // The entity is serialized for DbLog after Remove but before SaveChanges. The
                    // log call therefore runs even when the save then throws.
                    As.DbLog($"JOGCSOPORT|{entity.ID_JOGCSOPORT.ToString()}", "DELETE", JsonConvert.SerializeObject(entity), "SaveJogcsoport");
                    db.SaveChanges();


                    return "";
                }
                else 
                    return retStr;
            }
            catch (DbUpdateException ex)
            {
                // Both catch blocks log the inner exception's message when there is one, and both
                // return the same As.N text. The caller cannot tell a database update failure from
                // any other error.
                As.LogTableInsert("SaveJogcsoport", "insert", ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
                return As.N("Nem sikerült a mentés!");
            }
            catch (Exception ex)
            {
                As.LogTableInsert("SaveJogcsoport", "insert",ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
                return As.N("Nem sikerült a mentés!");
            }
        }

        /// kezelő jogköre(jogtetelseg)
        public async Task<List<GetJogtetelAct>> GetJogtetelFirstAsync(int kezelo)
        {

            // Only one group is used: FirstOrDefault takes a single role row of the operator
            // across all units. kod is the right's code as the pages ask for it (AdminService.GetJogok,
            // the menu's IF_PARAM): JOGOK.JOGKOD for module-based rights (MODULOK/JOGOK), and
            // _JOGPAR.ID_JOGPAR for the rights the role editor (SaveJogtetel) keeps in FI_JOGPAR.
            var tetelek = db.JOGTETELEK.Where(k => k.FI_JOGCSOPORT == db.KEZELOSZEREPKOROK.Where(s => s.FI_KEZELO == kezelo).Select(s => s.FI_JOGCSOPORT).FirstOrDefault());
            // tetelek is still an unexecuted query, so each of the two awaits below runs it
            // against the database separately. The subquery's FirstOrDefault has no ordering, so
            // with several role rows the group used is whichever row the database returns first.
            var modulJogok = await tetelek
                .Join(db.MODULOK, k => new { k.EGYSEGMODUL, k.MODULNEV }, m => new { EGYSEGMODUL = m.EGYSEGID, MODULNEV = m.MODULNEV }, (k, m) => new { k, m })
                .Join(db.JOGOK, l => new { JOGKOD = l.k.JOGKOD }, j => new { JOGKOD = j.JOGKOD }, (l, j) => new { l, j })
                .Select(s => new { s.j.JOGKOD, s.j.JOGNEV, s.l.m.MODULNEVMEG }).Distinct().ToListAsync();
            // Right items are matched to _JOGPAR on the (FI_MODUL, FI_JOGPAR) pair. Distinct
            // collapses items that share the same pair into one row.
            var jogparok = await tetelek
                .Join(db._JOGPAR, k => new { k.FI_MODUL, k.FI_JOGPAR }, h => new { FI_MODUL = h.IF_MODUL, FI_JOGPAR = h.ID_JOGPAR }, (k, h) => new { h.ID_JOGPAR, h.JOGPARNEV, h.IF_MODUL })
                .Distinct().ToListAsync();
            // Module-based rows come first in Concat, so DistinctBy keeps them when a _JOGPAR id
            // equals a JOGKOD. A module right with JOGNEV "X" in module "M" gets the description
            // "M alapú X" and the jogkod initializer. Jogpar rows carry IF_MODUL in that slot and
            // no initializer.
            return modulJogok.Select(s => new GetJogtetelAct(s.JOGKOD, s.JOGNEV, $"{s.MODULNEVMEG} alapú {s.JOGNEV}", true, "") { jogkod = s.JOGKOD })
                .Concat(jogparok.Select(h => new GetJogtetelAct(h.ID_JOGPAR, h.JOGPARNEV, h.IF_MODUL, true, "")))
                .DistinctBy(t => t.kod).OrderBy(t => t.kod).ToList();
        }
        /// <summary>
        /// The role group's rights, as GetJogtetelFirstAsync reads them; the unit's extra and withheld
        /// rights are added by GetKezeloActualJogokAsync.
        /// </summary>
        public Task<List<GetJogtetelAct>> GetJogtetelActualAsync(int kezelo, int egyseg) => GetJogtetelFirstAsync(kezelo);
        /// kezelő szerepkörei(kiosztasnak)
        public List<GetKezeloSzerepkor> GetKezSzerep(int kezelo, int egyseg)
        {
            try
            {
                // The inner join drops role rows whose FI_JOGCSOPORT has no JOGCSOPORT row.
                // Otherwise there is one entry per role row, with duplicates kept.
                return db.KEZELOSZEREPKOROK
                    .Join(db.JOGCSOPORT, s => s.FI_JOGCSOPORT, j => j.ID_JOGCSOPORT, (s, j) => new { s, j })
                    .Where(t => t.s.FI_KEZELO == kezelo && t.s.FI_EGYSEG == egyseg)
                    .Select(t => new GetKezeloSzerepkor(t.j.ID_JOGCSOPORT, t.j.MEGNEV)).ToList();
            }
            catch (DbUpdateException ex)
            {
                // A failure yields an empty list, the same as an operator with no roles in the
                // unit.
                As.LogTableInsert("GetKezSzerep", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<GetKezeloSzerepkor>();
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetKezSzerep", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<GetKezeloSzerepkor>();
            }
        }

        /// <summary>
        /// Runs the same query as GetKezSzerep asynchronously, with the same logging and empty-list
        /// fallback. It also logs under the name "GetKezSzerep".
        /// </summary>
        public async Task<List<GetKezeloSzerepkor>> GetKezSzerepAsync(int kezelo, int egyseg)
        {
            try
            {

                return await db.KEZELOSZEREPKOROK
                    .Join(db.JOGCSOPORT, s => s.FI_JOGCSOPORT, j => j.ID_JOGCSOPORT, (s, j) => new { s, j })
                    .Where(t => t.s.FI_KEZELO == kezelo && t.s.FI_EGYSEG == egyseg)
                    .Select(t => new GetKezeloSzerepkor(t.j.ID_JOGCSOPORT, t.j.MEGNEV)).ToListAsync();
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("GetKezSzerep", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<GetKezeloSzerepkor>();
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetKezSzerep", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<GetKezeloSzerepkor>();
            }
        }

        /// kezelő szerepkörei és jogköre
        public KezeloActualJog GetKezeloActualSzerep(int egyseg, int kezelo)
        {

            try
            {
                // The parameters come as (egyseg, kezelo), but the helpers below take (kezelo,
                // egyseg).
                KezeloActualJog GetKezeloActualSzerep = new KezeloActualJog();
                GetKezeloActualSzerep.getKezeloSzerepkors = GetKezSzerep(kezelo, egyseg);
                GetKezeloActualSzerep.getJogtetels = GetJogtetelActual(kezelo, egyseg);

                var lstAdd = GetJogtetelAdd(kezelo, egyseg);
                var lstKiv = GetJogtetelKivetel(kezelo, egyseg);
                // Each added right either replaces the entry with the same kod and modul or is
                // appended. For example, base (5, A) with additions (5, A) and (7, B) gives the
                // added (5, A) in place and (7, B) at the end. y is only used after FirstOrDefault
                // found a match, so it is never -1 there.
                for (int i = 0; i < lstAdd.Count; i++)
                {
                    var y = GetKezeloActualSzerep.getJogtetels.FindIndex(t => t.kod == lstAdd[i].kod && t.modul == lstAdd[i].modul);
                    if (GetKezeloActualSzerep.getJogtetels.FirstOrDefault(t => t.kod == lstAdd[i].kod && t.modul == lstAdd[i].modul)!=null)
                    {
                        GetKezeloActualSzerep.getJogtetels[y] = lstAdd[i];
                    }
                    else
                    {                        
                        GetKezeloActualSzerep.getJogtetels.Add(lstAdd[i]);
                    }
                }
                // Exceptions are merged the same way after the additions, so for a key in both
                // lists the exception entry wins. Withheld rights stay in the result as the
                // exception entries themselves; they are not removed.
                for (int i = 0; i < lstKiv.Count; i++)
                {
                    var x = GetKezeloActualSzerep.getJogtetels.FindIndex(t => t.kod == lstKiv[i].kod && t.modul == lstKiv[i].modul);
                    if (GetKezeloActualSzerep.getJogtetels.FirstOrDefault(t => t.kod == lstKiv[i].kod && t.modul == lstKiv[i].modul) != null)
                    {
                        GetKezeloActualSzerep.getJogtetels[x] = lstKiv[i];
                    }
                    else
                    {                        
                        GetKezeloActualSzerep.getJogtetels.Add(lstKiv[i]);
                    }
                }


                // OrderBy is stable, so entries with the same kod but a different modul keep their
                // merge order.
                GetKezeloActualSzerep.getJogtetels = GetKezeloActualSzerep.getJogtetels.OrderBy(t => t.kod).ToList();
                return GetKezeloActualSzerep;

            }
            catch (DbUpdateException ex)
            {
                // On failure a freshly constructed KezeloActualJog is returned, holding whatever
                // its constructor sets.
                As.LogTableInsert("GetKezeloActualSzerep", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new KezeloActualJog();
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetKezeloActualSzerep", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new KezeloActualJog();
            }
        }

        /// <summary>
        /// Uses the same base list and additions merge as GetKezeloActualSzerep but returns only
        /// the rights list, and it takes exceptions out instead of substituting them.
        /// </summary>
        public List<GetJogtetelAct> GetKezeloActualJogok(int egyseg, int kezelo)
        {

            try
            {
                GetKezSzerep(kezelo, egyseg);
                var getJogtetels = GetJogtetelActual(kezelo, egyseg);

                var lstAdd = GetJogtetelAdd(kezelo, egyseg);
                var lstKiv = GetJogtetelKivetel(kezelo, egyseg);
                for (int i = 0; i < lstAdd.Count; i++)
                {
                    var y = getJogtetels.FindIndex(t => t.kod == lstAdd[i].kod && t.modul == lstAdd[i].modul);
                    if (getJogtetels.FirstOrDefault(t => t.kod == lstAdd[i].kod && t.modul == lstAdd[i].modul) != null)
                    {
                        getJogtetels[y] = lstAdd[i];
                    }
                    else
                    {
                        getJogtetels.Add(lstAdd[i]);
                    }
                }
                // Both branches call Remove with the exception object itself. An entry leaves the
                // list only where List.Remove finds one equal to it under GetJogtetelAct's
                // equality, independent of the kod and modul match that computes x.
                for (int i = 0; i < lstKiv.Count; i++)
                {
                    var x = getJogtetels.FindIndex(t => t.kod == lstKiv[i].kod && t.modul == lstKiv[i].modul);
                    if (getJogtetels.FirstOrDefault(t => t.kod == lstKiv[i].kod && t.modul == lstKiv[i].modul) != null)
                    {
                        getJogtetels.Remove(lstKiv[i]);
                    }
                    else
                    {
                        getJogtetels.Remove(lstKiv[i]);
                    }
                }


                // Stable sort by kod; entries with equal kod keep their merge order.
                getJogtetels = getJogtetels.OrderBy(t => t.kod).ToList();
                return getJogtetels;

            }
            catch (DbUpdateException ex)
            {
                // A failure returns an empty list, the same result as an operator who has no
                // rights.
                As.LogTableInsert("GetKezeloActualJogok", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<GetJogtetelAct>();
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetKezeloActualJogok", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<GetJogtetelAct>();
            }
        }
    }
}
