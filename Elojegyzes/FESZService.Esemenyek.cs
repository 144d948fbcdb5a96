using Elojegyzes.AsyncServices;
using Elojegyzes.Data;
using Elojegyzes.Models;
using Elojegyzes.Models.Fesz;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes;

/// <summary>
/// Reads of the FESZ visit workspace (FESZ/Esemenyek/FeszEsemenyek): a patient's visits, one visit,
/// the worker's mandatory examinations and one job assignment. Like the other FESZService reads, a
/// failed query is logged and gives an empty answer.
/// </summary>
public partial class FESZService
{
    /// <summary>
    /// The visits of patient beteg that are not a worker's (the page's non-FESZ list): the same rows as
    /// FESZServiceAsync.GetFeszEsemenyekBetegAsync.
    /// </summary>
    public List<FeszEsemenyek> GetFeszEsemenyekBeteg(int beteg) =>
        new FESZServiceAsync(Db, As).GetFeszEsemenyekBetegAsync(beteg).GetAwaiter().GetResult();

    /// <summary>
    /// The visit (HISTORY) with the given id, or null; the same row as GetHistoryOneClass.
    /// </summary>
    public Model.HistoryRec GetHistoryOne(decimal id)
    {
        try
        {
            return Db.HISTORY.AsNoTracking()
                .Where(t => t.ID_HISTORY == id)
                .Select(t => new Model.HistoryRec(t.ID_HISTORY, t.FI_BETEG, t.FI_EGYSEG, t.FI_KEZELOORVOS, t.FI_FELVIVO, t.FI_LEZARO, t.FI_BEKULDO, t.HISTTIPUS, t.ERKEZESIDO, t.TAVOZASIDO, t.HISTLEZARVA, t.MEGJEGYZES, t.FI_KEZELO, t.MODDATUM, t.BIZALMAS, t.FI_BEKORV, t.FI_HBCS, t.FI_FO_BNO, t.FI_HBCS_BEOLV, t.VARHATO_TAV, t.FI_HBCS_GYOGYI, t.NAPLO, t.FI_OJOTE, t.FI_RTERDIJ, t.BEUT_KELTE, t.ELOJEGYZ_DATUM, t.SEPCI, t.SPECI, t.RTERDIJ_KODOK, t.LELETEZVE, t.FI_MODOSITO, t.OLD_ID, t.FI_MUNKAADO, t.FI_FE_V_JELLEG_TIPKOD, t.FI_BEOSZTAS, t.FI_SZAKMA, t.FI_KEZELOORVOS_2, t.ELO_SORSZ, t.FI_NOVER, t.FI_LEZARO_ORVOS, t.FI_LEZARO_NOVER, t.PUBLIKALANDO, t.PUBLIKALT, t.CATO, t.FI_SBO_FELV_JELLEG, t.FI_SBO_KISERO_SZEMELY, t.FI_SBO_BETEG_STATUSZA, t.status, t.erad_kesz, t.KORLAP_ATADVA, t.LELEGEZTETTVE, t.FI_KEZELOSZOBA, t.MINTAVETEL_DATUM, t.NET_KOD, t.PIC_ID))
                .FirstOrDefault();
        }
        catch (Exception ex)
        {
            As.LogTableInsert("GetHistoryOne", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
        }
        return null;
    }

    /// <summary>
    /// The mandatory examinations of worker dolgozo still to be done (FE_KOT_VIZSGALATOK without
    /// ELVEGZ_DATUM), earliest due first, with the examination's name and days (FE_V_JELLEG_TIP), the
    /// worker's frequency for it (FE_MUNKAVALLALO_VIZSG_JELLEG) and, as KOV, the next due date a mark
    /// (JELZES) would schedule: today plus the examination's days.
    /// </summary>
    public List<FeszKotVizsgalatokRec> GetFeszKotVizsgalatok(int dolgozo)
    {
        try
        {
            decimal id = dolgozo;
            var rows = (from kot in Db.FE_KOT_VIZSGALATOK
                        where kot.FI_MUNKAVALLALO == id && kot.ELVEGZ_DATUM == null
                        join tip in Db.FE_V_JELLEG_TIP on kot.FI_KOD equals tip.KOD into tips
                        from tip in tips.DefaultIfEmpty()
                        orderby kot.KOV_DATUM, kot.ID_KOT_VIZSG
                        select new
                        {
                            kot,
                            nev = tip.NEV,
                            nap = tip.NAP,
                            gyakorisag = Db.FE_MUNKAVALLALO_VIZSG_JELLEG
                                .Where(j => j.FI_MUNKAVALLALO == id && j.FI_KOD == kot.FI_KOD)
                                .Select(j => (decimal?)j.GYAKORISAG).FirstOrDefault()
                        })
                .AsNoTracking().ToList();
            return rows.Select(r => new FeszKotVizsgalatokRec(r.kot.ID_KOT_VIZSG, r.kot.FI_KOD, r.kot.FI_MUNKAVALLALO, r.kot.FI_VIZSGALAT,
                    r.kot.FI_KEZELO, r.kot.ELVEGZ_DATUM, r.kot.KOV_DATUM, r.kot.MODDATUM, false, r.nev ?? "", r.gyakorisag, r.nap,
                    r.nap == null ? null : DateTime.Today.AddDays((double)r.nap.Value)))
                .ToList();
        }
        catch (Exception ex)
        {
            As.LogTableInsert("GetFeszKotVizsgalatok", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
        }
        return new List<FeszKotVizsgalatokRec>();
    }

    /// <summary>
    /// The job assignment beosztas (FE_BEOSZTAS) with its role, employer, plant and site: the row of
    /// DolgozoMunkakorView for one assignment, with its period (idoszak_e, idoszak_v) and today (Nap).
    /// </summary>
    public MunkavallaloMunkakorokViewRecOne DolgozoMunkakorOne(int beosztas)
    {
        try
        {
            decimal id = beosztas;
            var r = MunkakorokQuery(Db).FirstOrDefault(m => m.ID_BEOSZTAS == id);
            if (r != null)
            {
                return new MunkavallaloMunkakorokViewRecOne
                {
                    MUNKAKOR_NEV = r.MUNKAKOR_NEV,
                    MunkaadoNev = r.MunkaadoNev,
                    TelephelyNev = r.TelephelyNev,
                    UzemNev = r.UzemNev,
                    MunkakorErvenyes = r.MunkakorErvenyes,
                    MunkakorErvenyesVege = r.MunkakorErvenyesVege,
                    BeosztasArchiv = r.BeosztasArchiv,
                    ID_MUNKAKOR = r.ID_MUNKAKOR,
                    ID_UZEM = r.ID_UZEM,
                    ID_BEOSZTAS = r.ID_BEOSZTAS,
                    BeosztasIdoszakVege = r.BeosztasIdoszakVege,
                    FeuOsztaly = r.FeuOsztaly,
                    Nap = DateTime.Today,
                    idoszak_e = r.BeosztasIdoszakKezd,
                    idoszak_v = r.BeosztasIdoszakVege,
                    Id_munkaado = r.Id_munkaado,
                    Id_telep = r.Id_telep
                };
            }
        }
        catch (Exception ex)
        {
            As.LogTableInsert("DolgozoMunkakorOne", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
        }
        return new MunkavallaloMunkakorokViewRecOne();
    }
}
