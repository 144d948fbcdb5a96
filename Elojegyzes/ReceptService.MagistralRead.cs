/*
 * Loads one magistral prescription record for a drug id by joining the drug table with its
 * supplementary row, and returns null when nothing matches or the query fails.
 */
using Microsoft.EntityFrameworkCore;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Elojegyzes
{
    public partial class ReceptService
    {
        public async Task<MagiReceptRec?> GetMagiReceptUpd(decimal id)
        {
            try
            {
                // The inner join drops drugs without a PUPHA_PLUSZ row. The three MAGI parts are
                // concatenated with nulls treated as empty, so "A", null, "C" gives "AC".
                MagiReceptRec? data1 = await this.db.PUPHA_GYOGYSZ
                    .Join(db.PUPHA_PLUSZ, p => p.ID_GYOGYSZ, pl => pl.IF_GYOGYSZ, (p, pl) => new { p, pl })
                    .Where(x => x.p.ID_GYOGYSZ == id)
                    .Select(x => new MagiReceptRec(x.p.ID_GYOGYSZ,
                    x.p.OEP_NEV.Trim(), this.As.GetKezelo(), (x.pl.MAGI1 ?? "") + (x.pl.MAGI2 ?? "") + (x.pl.MAGI3 ?? ""), x.p.EESZT_KULDES))
                    .FirstOrDefaultAsync();
                return data1;            
            }
            catch(DbUpdateException ex)
            {
                // Logs the inner exception's message when there is one, since it usually holds the
                // database error.
                As.LogTableInsert("GetMagiReceptUpd", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return null;
            }
            catch (Exception ex)
            {
                // Any other failure is logged the same way, so callers cannot tell a failed query
                // from a missing record.
                As.LogTableInsert("GetMagiReceptUpd", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return null;
            }
        }
    }
}
