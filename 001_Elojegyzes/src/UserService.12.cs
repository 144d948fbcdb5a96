using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models.UserModel;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes
{
    public partial class UserService
    {


        /// <summary>
        /// Lists only the units joined to this user whose AKTIVEGYSEG is "I". On any failure the
        /// error is logged and an empty list is returned, so callers see the same result for a
        /// failed lookup as for a user with no active units.
        /// </summary>
        public async Task<List<EgysKezelRec>> GetEgysKezel(decimal Id)
        {
            try
            {
                return await db.EGYSKEZEL
                    .Join(db.EGYSEG, k => k.IF_EGYSEG, e => e.ID_EGYSEG,
                          (k, e) => new { k, e })
                    .Where(x => x.k.IF_KEZELO == Id && x.e.AKTIVEGYSEG == "I")
                    .Select(x => new EgysKezelRec(
                        x.k.IF_KEZELO,
                        x.k.IF_EGYSEG,
                        x.e.EGYSEGNEV))
                    .ToListAsync();
            }
            catch (DbUpdateException e)
            {
                // Logs the inner message when present, because it usually carries the database
                // error.
                await As.LogTableInsertAsync("GetEgysKezel", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return new List<EgysKezelRec>();
            }
            catch (Exception e)
            {
                await As.LogTableInsertAsync("GetEgysKezel", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return new List<EgysKezelRec>();
            }
        }
        public async Task<decimal> KezeloOldalAvb(string username)
        {

            try
            {
                // Returns 0 when no user has this name, and 255 when the lookup fails.
                return await db.KEZELO
                    .Where(k => k.USERNEV == username)
                    .Select(k => k.KEZELOOLDALAVB)
                    .FirstOrDefaultAsync();
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsertAsync("KezeloOldalAvb", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return 255;
            }
            catch (Exception e)
            {
                As.LogTableInsertAsync("KezeloOldalAvb", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return 255;
            }
        }
    }
}
