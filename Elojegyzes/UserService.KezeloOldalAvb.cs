/*
 * Looks up a user's KEZELOOLDALAVB value by user name with Entity Framework Core, reading only
 * that column of the matching KEZELO row. Database errors and all other exceptions are both passed
 * to As.LogTableInsertAsync and answered with the same value, 255.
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


        public async Task<decimal> KezeloOldalAvb(string username)
        {

            // The query has no ordering, so when several KEZELO rows share the name, the value
            // comes from whichever row the database returns first.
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
