/*
 * Works out a user's effective right items for one unit. It loads the role-based items, lays
 * per-user additions over them, then strips per-user exclusions and sorts by code. Additions and
 * exclusions come from joining KEZELOJOGADD or KEZELOJOGKIVETEL with _JOGPAR on kezelo and egyseg,
 * with rows tagged "A" or "K". The sync and async variants share db and As. Failures are logged
 * through As and turned into an empty list, except in GetJogtetelKivetelAsync, which rethrows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using static Elojegyzes.Models.UserModel;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes
{
    public partial class UserService
    {
        public async Task<List<GetJogtetelAct>> GetKezeloActualJogokAsync(int egyseg, int kezelo)
        {
            try
            {
                var getJogok = new KezeloActualJog { 
                getKezeloSzerepkors = await GetKezSzerepAsync(kezelo, egyseg) 
                };
                getJogok.getJogtetels = await GetJogtetelActualAsync(kezelo, egyseg);

                // Additions are applied before exclusions, so an item in both lists ends up
                // removed. For example, kod 5 with modul 2 in both is first added or replaced,
                // then taken out.
                List <GetJogtetelAct> add = await GetJogtetelAddAsync(kezelo, egyseg);
                List<GetJogtetelAct> kiv = await GetJogtetelKivetelAsync(kezelo, egyseg);
                int j;

                for (int i = 0; i < add.Count; i++)
                {
                    // Items match on kod and modul together. FindIndex gives -1 when nothing
                    // matches, so the index is only used once the FirstOrDefault check has found a
                    // match. A match is replaced by the "A" row; otherwise the row is appended.
                    // Only the first match is replaced.
                    j = getJogok.getJogtetels.FindIndex(t => t.kod == add[i].kod && t.modul == add[i].modul);

                    if (getJogok.getJogtetels.FirstOrDefault(t => t.kod == add[i].kod && t.modul == add[i].modul) != null)
                        getJogok.getJogtetels[j] = add[i];
                    else
                        getJogok.getJogtetels.Add(add[i]);

                }

                for (int i = 0; i < kiv.Count; i++)
                {
                    // RemoveAt drops only the first item with the same kod and modul, so a second
                    // equal item from the base list would stay.
                    j = getJogok.getJogtetels.FindIndex(t => t.kod == kiv[i].kod && t.modul == kiv[i].modul);

                    if (getJogok.getJogtetels.FirstOrDefault(t => t.kod == kiv[i].kod && t.modul == kiv[i].modul) != null)
                        getJogok.getJogtetels.RemoveAt(j);
                    else
                        getJogok.getJogtetels.Remove(kiv[i]);
                }

                // OrderBy is stable, so items with equal kod keep their merged order.
                getJogok.getJogtetels = getJogok.getJogtetels.OrderBy(t => t.kod).ToList();

                return getJogok.getJogtetels;
            }
            catch (DbUpdateException e)
            {
                // Both handlers log the inner exception's message when there is one, then return
                // an empty list. A caller therefore gets the same result for a failure as for a
                // user with no rights.
                await As.LogTableInsertAsync("GetKezeloActualJogok", "select", e.InnerException?.Message??e.Message, As.GetKezelo());
                return new List<GetJogtetelAct>();
            }
            catch (Exception e)
            {
                await As.LogTableInsertAsync("GetKezeloActualJogok", "select", e.InnerException?.Message??e.Message, As.GetKezelo());
                return new List<GetJogtetelAct>();
            }
        }

        //Felvehető jogok
        public List<GetJogtetelAct> GetJogtetelAdd(int kezelo, int egyseg)
        {
            try
            {
                // ToList runs the query at once, so database errors are raised inside this try
                // block. Each row becomes an "A" item with true as its fourth argument.
                return (from j in db.KEZELOJOGADD
                            
                        join h in db._JOGPAR on j.IF_JOGPAR equals h.ID_JOGPAR
                        where (j.FI_KEZELO == kezelo)
                        && (j.FI_EGYSEG == egyseg)

                        select new GetJogtetelAct(h.ID_JOGPAR, h.JOGPARNEV, h.IF_MODUL, true, "A")).ToList();


            }
            catch (DbUpdateException e)
            {
                 As.LogTableInsert(nameof(GetJogtetelAdd),"select",e.InnerException?.Message??e.Message, As.GetKezelo());
                return new List<GetJogtetelAct>();
            }
            catch (Exception e)
            {
                 As.LogTableInsert(nameof(GetJogtetelAdd), "select", e.InnerException?.Message??e.Message, As.GetKezelo());
                return new List<GetJogtetelAct>();
            }
        }

        public async Task<List<GetJogtetelAct>> GetJogtetelAddAsync(int kezelo, int egyseg)
        {
            try
            {
                // On two bool operands, & gives the same result as &&.
                var query = from j in db.KEZELOJOGADD

                            join h in db._JOGPAR on j.IF_JOGPAR equals h.ID_JOGPAR
                            where (j.FI_KEZELO == kezelo)
                            & (j.FI_EGYSEG == egyseg)

                            select new GetJogtetelAct(h.ID_JOGPAR, h.JOGPARNEV, h.IF_MODUL, true, "A");

                // The query is built lazily and only runs here, which keeps its errors inside the
                // try block.
                return await query.ToListAsync();

            }
            catch (DbUpdateException e)
            {
                // Unlike the sync variant, the current user id is fetched with GetKezeloAsync.
                await As.LogTableInsertAsync(nameof(GetJogtetelAddAsync), "select", e.InnerException?.Message ?? e.Message, await As.GetKezeloAsync());
                return new List<GetJogtetelAct>();
            }
            catch (Exception e)
            {
                await As.LogTableInsertAsync(nameof(GetJogtetelAddAsync), "select", e.InnerException?.Message ?? e.Message, await As.GetKezeloAsync());
                return new List<GetJogtetelAct>();
            }
        }
        //Kizárt jogok
        public List<GetJogtetelAct> GetJogtetelKivetel(int kezelo, int egyseg)
        {
            try
            {
                // Each joined row becomes an exclusion item tagged "K".
                return (from j in db.KEZELOJOGKIVETEL

                        join h in db._JOGPAR on j.IF_JOGPAR equals h.ID_JOGPAR
                        where (j.FI_KEZELO == kezelo)
                            && (j.FI_EGYSEG == egyseg)

                        select new GetJogtetelAct(h.ID_JOGPAR, h.JOGPARNEV, h.IF_MODUL, true, "K")).ToList();


            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert(nameof(GetJogtetelKivetel), "select",e.InnerException?.Message??e.Message, As.GetKezelo());
                return new List<GetJogtetelAct>();
            }
            catch (Exception e)
            {
                As.LogTableInsert(nameof(GetJogtetelKivetel), "select", e.InnerException?.Message??e.Message, As.GetKezelo());
                return new List<GetJogtetelAct>();
            }
        }

        public async Task<List<GetJogtetelAct>> GetJogtetelKivetelAsync(int kezelo, int egyseg)
        {
            try
            {
                var query = from j in db.KEZELOJOGKIVETEL

                            join h in db._JOGPAR on j.IF_JOGPAR equals h.ID_JOGPAR
                            where (j.FI_KEZELO == kezelo)
                                & (j.FI_EGYSEG == egyseg)

                            select new GetJogtetelAct(h.ID_JOGPAR, h.JOGPARNEV, h.IF_MODUL, true, "K");

                return await query.ToListAsync();


            }
            catch (DbUpdateException e)
            {
                // Logs synchronously, then rethrows with `throw;`, which keeps the stack trace.
                // When this is called from GetKezeloActualJogokAsync, the exception is caught
                // there, logged a second time and turned into an empty list.
                As.LogTableInsert(nameof(GetJogtetelKivetelAsync), "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                throw;
            }
            catch (Exception e)
            {
                As.LogTableInsert(nameof(GetJogtetelKivetelAsync), "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                throw;
            }
        }
    }
}
