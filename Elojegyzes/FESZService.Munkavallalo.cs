using Elojegyzes.Data;
using Elojegyzes.Models.Beteg;
using Elojegyzes.Models.Fesz;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes;

/// <summary>
/// What the worker data sheet (FESZ/Dolgozo/Munkavallalo) and the FESZ printouts show of a worker
/// besides his record: his job roles with their assignments, and his patient traits. Like the other
/// FESZService reads, a failed query is logged and gives an empty list.
/// </summary>
public partial class FESZService
{
    /// <summary>
    /// The job roles of worker id (FE_MUNKAVALLALO): each assignment (FE_BEOSZTAS) with its role
    /// (FE_MUNKAKOR), the role's employer (FE_MUNKAADO), and the plant (FE_UZEM) and site
    /// (FE_TELEPHELY) of the assignment when it names one; archived assignments too (BeosztasArchiv),
    /// newest start first.
    /// </summary>
    public List<MunkavallaloMunkakorokViewRec> DolgozoMunkakorView(int id)
    {
        try
        {
            return MunkakorokQuery(Db).Where(m => m.ID_MUNKAVALLALO == id)
                .OrderByDescending(m => m.BeosztasIdoszakKezd).ThenByDescending(m => m.ID_BEOSZTAS)
                .ToList();
        }
        catch (Exception e)
        {
            As.LogTableInsert(nameof(DolgozoMunkakorView), "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            return new List<MunkavallaloMunkakorokViewRec>();
        }
    }

    /// <summary>
    /// Every assignment (FE_BEOSZTAS) with its role, employer, plant and site, as DolgozoMunkakorView
    /// lists them (also for FESZServiceAsync.DolgozoMunkakorViewAsync and DolgozoMunkakorOne).
    /// </summary>
    internal static IQueryable<MunkavallaloMunkakorokViewRec> MunkakorokQuery(EloDbContext Db) =>
        from b in Db.FE_BEOSZTAS
        join mk in Db.FE_MUNKAKOR on b.FI_MUNKAKOR equals (decimal?)mk.ID_MUNKAKOR
        join ma in Db.FE_MUNKAADO on mk.FI_MUNKAADO equals ma.ID_MUNKAADO into mas
        from ma in mas.DefaultIfEmpty()
        join u in Db.FE_UZEM on b.FI_UZEM equals (decimal?)u.ID_UZEM into us
        from u in us.DefaultIfEmpty()
        join t in Db.FE_TELEPHELY on u.FI_TELEPHELY equals t.ID_TELEPHELY into ts
        from t in ts.DefaultIfEmpty()
        select new MunkavallaloMunkakorokViewRec
        {
            ID_MUNKAVALLALO = b.FI_MUNKAVALLALO,
            ID_BEOSZTAS = b.ID_BEOSZTAS,
            ID_MUNKAKOR = mk.ID_MUNKAKOR,
            MUNKAKOR_NEV = mk.NEV,
            FeuOsztaly = mk.FEU_OSZTALY,
            MunkakorErvenyes = mk.ERVENYES_E,
            MunkakorErvenyesVege = mk.ERVENYES_V,
            Id_munkaado = mk.FI_MUNKAADO,
            MunkaadoNev = ma.MUNKAADO_NEVE,
            ID_UZEM = b.FI_UZEM,
            UzemNev = u.NEV,
            Id_telep = (decimal?)t.ID_TELEPHELY,
            TelephelyNev = t.NEV,
            BeosztasIdoszakKezd = b.idoszak_e,
            BeosztasIdoszakVege = b.idoszak_v,
            BeosztasArchiv = b.ARCHIV
        };

    /// <summary>
    /// The traits recorded for patient beteg (BETEGJELL: lifestyle and the other trait groups) with
    /// the trait (_JELLEMZO) and its group (_JELCSOP), who recorded it (KEZELO) and the unit a
    /// confidential one belongs to (EGYSEG of FI_EGYSEG_BIZ); by group, then newest first. A trait
    /// recorded without a date of its own carries the date it was recorded (MODDATUM).
    /// </summary>
    public List<EletmodRec> GetEletmod(int beteg)
    {
        try
        {
            return (from bj in Db.BETEGJELL
                    join j in Db._JELLEMZO on bj.IF_JELLEMZO equals j.ID_JELLEMZO
                    join cs in Db._JELCSOP on j.FI_JELCSOP equals cs.ID_JELCSOP into css
                    from cs in css.DefaultIfEmpty()
                    join k in Db.KEZELO on bj.FI_KEZELO equals k.ID_KEZELO into ks
                    from k in ks.DefaultIfEmpty()
                    join e in Db.EGYSEG on bj.FI_EGYSEG_BIZ equals (decimal?)e.ID_EGYSEG into es
                    from e in es.DefaultIfEmpty()
                    where bj.IF_BETEG == beteg
                    orderby cs.JELCSOPNEV, bj.JELLEMDATUM descending
                    select new EletmodRec
                    {
                        IF_BETEG = bj.IF_BETEG,
                        IF_JELLEMZO = bj.IF_JELLEMZO,
                        JELLEMDATUM = bj.JELLEMDATUM ?? bj.MODDATUM,
                        JELLEMMEGJ = bj.JELLEMMEGJ,
                        FI_KEZELO = bj.FI_KEZELO,
                        MODDATUM = bj.MODDATUM,
                        ID_BETEGJELL = bj.ID_BETEGJELL,
                        BIZALMAS = bj.BIZALMAS,
                        FI_KEZELO_BIZ = bj.FI_KEZELO_BIZ,
                        FI_EGYSEG_BIZ = bj.FI_EGYSEG_BIZ,
                        ID_JELCSOP = (decimal?)cs.ID_JELCSOP,
                        ID_JELLEMZO = j.ID_JELLEMZO,
                        JELCSOPNEV = cs.JELCSOPNEV,
                        JELLEMZONEV = j.JELLEMZONEV,
                        KEZELONEV = k.KEZELONEV,
                        EGYSEGNEV = e.EGYSEGNEV
                    })
                .ToList();
        }
        catch (Exception e)
        {
            As.LogTableInsert(nameof(GetEletmod), "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            return new List<EletmodRec>();
        }
    }
}
