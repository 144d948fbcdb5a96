/*
 * Builds a name-ordered list of valid exposure types for a selection list, each marked by whether
 * the given id already has an exposure record of that type; the id is matched against a different
 * exposure column for each kategoria. A failed query is logged and yields an empty list instead of
 * throwing.
 */
using Elojegyzes.Data.Entities;
using Elojegyzes.Models.Fesz;

namespace Elojegyzes;

public partial class FESZService
{
    /// <summary>
    /// Az érvényes expozíció típusok listáját lekérdezi, jelölve, hogy a megadott azonosítóhoz van-e rögzített expozíció
    /// Kategória 0: munkavállaló (FI_MUNKAVALLALO), 1: üzem (FI_UZEM), 2: munkakör (FI_MUNKAKOR)
    /// </summary>
    public List<ExpozicioTipusSelectClass> GetExpozicioTipusSelect(decimal kategoria, decimal dolgozo)
    {
        try
        {
            if (kategoria == 0)
            {
                // The flag comes from a per-type count subquery: zero matching rows gives false
                // and any higher count gives true, so two matching exposures still give true.
                return Db.FE_EXPOZICIO_TIPUS.Where(e => e.ERVENYES == "I")
                        .OrderBy(e => e.NEV)
                        .Select(e => new ExpozicioTipusSelectClass(e.ID_EXP_TIPUS, e.FI_EXP_KAT, e.NEV, e.SSZ, e.ERVENYES, e.KIBONTAS, e.KOD, (Db.FE_EXPOZICIO.Where(d => d.FI_EXP_TIPUS == e.ID_EXP_TIPUS && d.FI_MUNKAVALLALO == dolgozo).Select(d => d.ID_EXPOZICIO).Count() == 0) ? false : true))
                        .ToList();
            }
            // The three branches differ only in which exposure column is compared with dolgozo.
            if (kategoria == 1)
            {
                return Db.FE_EXPOZICIO_TIPUS.Where(e => e.ERVENYES == "I")
                        .OrderBy(e => e.NEV)
                        .Select(e => new ExpozicioTipusSelectClass(e.ID_EXP_TIPUS, e.FI_EXP_KAT, e.NEV, e.SSZ, e.ERVENYES, e.KIBONTAS, e.KOD, (Db.FE_EXPOZICIO.Where(d => d.FI_EXP_TIPUS == e.ID_EXP_TIPUS && d.FI_UZEM == dolgozo).Select(d => d.ID_EXPOZICIO).Count() == 0) ? false : true))
                        .ToList();
            }
            if (kategoria == 2)
            {
                return Db.FE_EXPOZICIO_TIPUS.Where(e => e.ERVENYES == "I")
                        .OrderBy(e => e.NEV)
                        .Select(e => new ExpozicioTipusSelectClass(e.ID_EXP_TIPUS, e.FI_EXP_KAT, e.NEV, e.SSZ, e.ERVENYES, e.KIBONTAS, e.KOD, (Db.FE_EXPOZICIO.Where(d => d.FI_EXP_TIPUS == e.ID_EXP_TIPUS && d.FI_MUNKAKOR == dolgozo).Select(d => d.ID_EXPOZICIO).Count() == 0) ? false : true))
                        .ToList();
            }
            // An unrecognised kategoria, such as 3, returns null rather than an empty list, so
            // callers must handle both.
            return null;
        }
        catch (Microsoft.EntityFrameworkCore.DbUpdateException dbex)
        {
            // The inner exception message is logged when present, otherwise the outer one.
            As.LogTableInsert("GetExpozicioTipusSelect", "select", dbex.InnerException?.Message ?? dbex.Message, As.GetKezelo());
        }
        catch (Exception ex)
        {
            As.LogTableInsert("GetExpozicioTipusSelect", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
        }
        // Reached only after one of the handlers above has logged an exception.
        return new List<ExpozicioTipusSelectClass>();
    }
}
