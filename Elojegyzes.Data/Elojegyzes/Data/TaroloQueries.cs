using Microsoft.EntityFrameworkCore;
using static Elojegyzes.Data.Tarolo;

namespace Elojegyzes.Data;

/// <summary>
/// The referrer and referring-doctor searches reached through EloDbContext.Tarolo (the static
/// Tarolo class cannot be an instance member). kod matches part of the code or the name; archived
/// rows are left out. Same queries as SzotarService.FilterBekuldoByKodNev/FilterBekorvByKodNev.
/// </summary>
public class TaroloQueries(EloDbContext db)
{
    public async Task<IReadOnlyCollection<GetBekuldoRec>> GetBekuldoAsync(string kod)
        => await db._BEKULDO.Where(t => t.ARCHIV == "N" && (t.BEKULDOKOD.Contains(kod) || t.BEKULDONEV.Contains(kod))).OrderBy(t => t.BEKULDONEV)
            .Select(t => new GetBekuldoRec(Convert.ToInt32(t.ID_BEKULDO), t.BEKULDOKOD, t.BEKULDONEV, t.ARCHIV)).ToListAsync();

    /// <summary>
    /// Unlike the referrer search, rows with an empty code or name are left out.
    /// </summary>
    public async Task<IReadOnlyCollection<GetBekorvRec>> GetBekorvAsync(string kod)
        => await db.BEKORV.Where(t => t.ARCHIV == "N" && t.BELEPOKOD != "" && t.KEZELONEV != "" && (t.BELEPOKOD.Contains(kod) || t.KEZELONEV.Contains(kod))).OrderBy(t => t.KEZELONEV)
            .Select(t => new GetBekorvRec(Convert.ToInt32(t.ID_BEKORV), t.BELEPOKOD, t.KEZELONEV, t.ARCHIV)).ToListAsync();
}
