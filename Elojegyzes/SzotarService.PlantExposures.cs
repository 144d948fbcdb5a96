/*
 * Reads the exposures recorded for a plant as ExpozicioRec values, each with the names and sort
 * numbers of its category and type and the name of its optional subtype. Both public lookups start
 * from UzemExpozicioQuery, which pairs every FE_EXPOZICIO row with its type, category and subtype,
 * and then filter and project the joined rows the same way. Because the type and category joins
 * are inner joins, an exposure whose type or category row is missing never appears in either
 * result. An exception from the query is handed to As.LogTableInsert with the method name and
 * "select", and the caller gets an empty list or null instead of the exception.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using static Elojegyzes.Models.SzotarModel;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;

namespace Elojegyzes;

public partial class SzotarService
{
    /// <summary>
    /// The exposures recorded for a plant (FE_EXPOZICIO rows with this FI_UZEM), with their
    /// category, type and subtype names, in category then type order. A failure is logged and
    /// gives an empty list.
    /// </summary>
    public List<ExpozicioRec> GetUzemExpk(decimal Id_uzem)
    {
        try
        {
            // The sort falls back to ID_EXPOZICIO, so two exposures with the same category and
            // type come back in the same order on every call. The subtype name is null when the
            // left join found no subtype.
            return UzemExpozicioQuery()
                .Where(x => x.e.FI_UZEM == Id_uzem)
                .OrderBy(x => x.k.SSZ).ThenBy(x => x.t.SSZ).ThenBy(x => x.e.ID_EXPOZICIO)
                .Select(x => new ExpozicioRec(
                    x.e.ID_EXPOZICIO, x.e.FI_EXP_TIPUS, x.e.FI_UZEM, x.e.FI_MUNKAKOR, x.e.PROTOKOLL,
                    x.e.FI_MUNKAVALLALO, x.e.IDOSZAK_E, x.e.IDOSZAK_V, x.e.FI_EXPOZICIO_ALTIPUS,
                    x.k.NEV, x.t.NEV, x.k.SSZ, x.t.SSZ, x.k.ID_EXP_KAT, x.a != null ? x.a.MEGNEV : null))
                .ToList();
        }
        catch (DbUpdateException ex)
        {
            As.LogTableInsert("GetUzemExpk", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return new List<ExpozicioRec>();
        }
        catch (Exception ex)
        {
            As.LogTableInsert("GetUzemExpk", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return new List<ExpozicioRec>();
        }
    }

    /// <summary>
    /// One exposure of a plant by its id, or null when there is none (or on failure, logged).
    /// </summary>
    public ExpozicioRec GetUzemExp(decimal Id_exp, decimal Id_uzem)
    {
        try
        {
            // Matching on FI_UZEM as well means an exposure id that belongs to another plant gives
            // null, the same as an unknown id.
            return UzemExpozicioQuery()
                .Where(x => x.e.ID_EXPOZICIO == Id_exp && x.e.FI_UZEM == Id_uzem)
                .Select(x => new ExpozicioRec(
                    x.e.ID_EXPOZICIO, x.e.FI_EXP_TIPUS, x.e.FI_UZEM, x.e.FI_MUNKAKOR, x.e.PROTOKOLL,
                    x.e.FI_MUNKAVALLALO, x.e.IDOSZAK_E, x.e.IDOSZAK_V, x.e.FI_EXPOZICIO_ALTIPUS,
                    x.k.NEV, x.t.NEV, x.k.SSZ, x.t.SSZ, x.k.ID_EXP_KAT, x.a != null ? x.a.MEGNEV : null))
                .FirstOrDefault();
        }
        catch (DbUpdateException ex)
        {
            As.LogTableInsert("GetUzemExp", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return null;
        }
        catch (Exception ex)
        {
            As.LogTableInsert("GetUzemExp", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return null;
        }
    }

    /// <summary>
    /// One joined row of UzemExpozicioQuery; a is null when the exposure has no subtype or its
    /// subtype id matches no FE_EXPOZICIO_ALTIPUS row.
    /// </summary>
    private sealed class UzemExpozicioSor
    {
        public FE_EXPOZICIO e { get; set; }
        public FE_EXPOZICIO_TIPUS t { get; set; }
        public FE_EXPOZICIO_KATEGORIA k { get; set; }
        public FE_EXPOZICIO_ALTIPUS a { get; set; }
    }

    /// <summary>Exposure → type → category (inner joins), subtype (left join).</summary>
    private IQueryable<UzemExpozicioSor> UzemExpozicioQuery()
    {
        // The subtype key is cast to decimal? so that both sides of equals have the type of
        // FI_EXPOZICIO_ALTIPUS, which the join requires. The join-into with DefaultIfEmpty keeps
        // exposures that have no subtype, with a set to null.
        return from e in Db.FE_EXPOZICIO
               join t in Db.FE_EXPOZICIO_TIPUS on e.FI_EXP_TIPUS equals t.ID_EXP_TIPUS
               join k in Db.FE_EXPOZICIO_KATEGORIA on t.FI_EXP_KAT equals k.ID_EXP_KAT
               join a0 in Db.Set<FE_EXPOZICIO_ALTIPUS>() on e.FI_EXPOZICIO_ALTIPUS equals (decimal?)a0.ID_EXPOZICIO_ALTIPUS into ag
               from a in ag.DefaultIfEmpty()
               select new UzemExpozicioSor { e = e, t = t, k = k, a = a };
    }
}
