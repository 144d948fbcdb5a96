/*
 * Returns the employers whose archive flag is "N", ordered by name, each with the number of site
 * rows that point to it; any query error is logged and an empty list is returned.
 */
using Microsoft.EntityFrameworkCore;
using Elojegyzes.Data;
using Elojegyzes.Models.Fesz;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Elojegyzes
{
    public partial class FESZService
    {
        // ── Munkaadó ──────────────────────────────────────────────────────────

        public List<MunkaadoRecRec> GetMunkaadoSimple()
        {
            // Both catch blocks log the inner exception message when present, otherwise the outer
            // one.
            try
            {
                // The site count is a correlated subquery per employer; the third argument is
                // always false.
                return Db.FE_MUNKAADO
                    .Where(m => m.archiv == "N")
                    .OrderBy(m => m.MUNKAADO_NEVE)
                    .Select(m => new MunkaadoRecRec(
                        m.ID_MUNKAADO,
                        m.MUNKAADO_NEVE,
                        false,
                        Db.FE_TELEPHELY.Where(f => f.FI_MUNKAADO == m.ID_MUNKAADO).Select(f => f.FI_MUNKAADO).Count()))
                    .ToList();
            }
            catch (DbUpdateException hiba) { As.LogTableInsert("GetMunkaadoSimple", "select", hiba.InnerException?.Message ?? hiba.Message, As.GetKezelo()); }
            catch (Exception hiba) { As.LogTableInsert("GetMunkaadoSimple", "select", hiba.InnerException?.Message ?? hiba.Message, As.GetKezelo()); }
            // Reached only after an exception, so callers get an empty list, never null, and
            // cannot tell a failure from having no employers.
            return new();
        }

    }
}
