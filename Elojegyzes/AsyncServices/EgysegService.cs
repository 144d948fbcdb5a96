using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes.AsyncServices;

/// <summary>
/// Reads of the care units (EGYSEG).
/// </summary>
public class EgysegService(EloDbContext Db)
{
    /// <summary>
    /// The unit with the given id, or null when there is none.
    /// </summary>
    public async Task<EGYSEG> EgysegOneAsync(int egyseg)
    {
        decimal id = egyseg;
        return await Db.EGYSEG.AsNoTracking().FirstOrDefaultAsync(e => e.ID_EGYSEG == id);
    }
}
