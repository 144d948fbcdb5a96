/*
 * Lists each FE_V_JELLEG_TIP row of tipus "2" with one worker's open FE_KOT_VIZSGALATOK row and
 * highest FE_MUNKAVALLALO_VIZSG_JELLEG ID, logging any error and returning an empty list.
 */
using Elojegyzes.Data;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elojegyzes;

public partial class FESZService
{
    /// <summary>
    /// A code with no matching rows for dolgozo still yields an item, with ID_KOT_VIZSG 0, jel
    /// false and DolgozoVizsgJelleg 0.
    /// </summary>
    public List<Elojegyzes.Models.Beteg.DolgozoKotVizsgalatok> GetDolgozoKotVizsgalatok(int dolgozo)
    {
        try
        {
            // "Open" means ELVEGZ_DATUM is null. The int? cast lets Max return null rather than
            // throw on no rows, so ?? gives 0; IDs 4 and 9 give 9.
            return Db.FE_V_JELLEG_TIP
            .Where(tip => tip.tipus == "2")
            .Select(tip => new Elojegyzes.Models.Beteg.DolgozoKotVizsgalatok
            {
                ID_KOT_VIZSG = (decimal?)Db.FE_KOT_VIZSGALATOK
                        .Where(kot => kot.FI_MUNKAVALLALO == dolgozo && tip.KOD == kot.FI_KOD && kot.ELVEGZ_DATUM == null)
                        .Select(kot => kot.ID_KOT_VIZSG).FirstOrDefault() == null ? 0 : Db.FE_KOT_VIZSGALATOK
                        .Where(kot => kot.FI_MUNKAVALLALO == dolgozo && tip.KOD == kot.FI_KOD && kot.ELVEGZ_DATUM == null)
                        .Select(kot => kot.ID_KOT_VIZSG).FirstOrDefault(),
                jel = Db.FE_KOT_VIZSGALATOK
                .Where(kot => kot.FI_MUNKAVALLALO == dolgozo && tip.KOD == kot.FI_KOD && kot.ELVEGZ_DATUM == null).Select(kot => kot.ID_KOT_VIZSG).Count() == 0 ? false : true,
                DolgozoVizsgJelleg = Db.FE_MUNKAVALLALO_VIZSG_JELLEG
                .Where(j => j.FI_KOD == tip.KOD && j.FI_MUNKAVALLALO == dolgozo)
                .Select(j => (int?)j.ID).Max() ?? 0,
                KOD = tip.KOD,
                NEV = tip.NEV,
                ERVENYES = tip.ERVENYES,
                Tipus = tip.tipus,
                Nap = tip.NAP,
                Idegen_Kod = tip.IDEGEN_KOD,
                Seged = tip.seged,
            }).ToList();
        }
        catch (DbUpdateException ex)
        {
            // Logs the inner message if present, else the outer one.
            As.LogTableInsert("GetDolgozoKotVizsgalatok", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
        }
        catch (Exception exception) {
            As.LogTableInsert("GetDolgozoKotVizsgalatok", "select", exception.InnerException?.Message ?? exception.Message, As.GetKezelo());
        }
        // Reached only after a logged error, so callers see failure as an empty list.
        return new List<Elojegyzes.Models.Beteg.DolgozoKotVizsgalatok>();
    }
}
