using Elojegyzes.Models;
using Elojegyzes.Models.Fesz;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes;

/// <summary>
/// The lists of the FESZ front-desk patient finder (FESZ/FeszMindenBeteg): the unit's registered
/// patients in a time window, workers found by their workplace, and the day's visits of a unit.
/// Like the other FESZService reads, a failed query is logged and gives an empty list.
/// </summary>
public partial class FESZService
{
    /// <summary>
    /// The registrations (KARTONOZO) of the unit whose registration time falls between tol and ig,
    /// in time order, with the patient (BETEG), the clerk who registered, and, when the
    /// registration has become a visit (fi_history), the visit's examination type and doctor.
    /// Dolgozo is the patient's worker record (FE_MUNKAVALLALO.FI_BETEG), null when he is no worker.
    /// </summary>
    public List<FeszKartonozo_Q> GetFeszKartonozo(int egyseg, DateTime tol, DateTime ig)
    {
        try
        {
            return (from k in Db.KARTONOZO
                    join b in Db.BETEG on k.IF_BETEG equals b.ID_BETEG
                    join kz in Db.KEZELO on k.FI_KEZELO equals kz.ID_KEZELO into kzs
                    from kz in kzs.DefaultIfEmpty()
                    join h in Db.HISTORY on k.fi_history equals (decimal?)h.ID_HISTORY into hs
                    from h in hs.DefaultIfEmpty()
                    join o in Db.KEZELO on h.FI_KEZELOORVOS equals (decimal?)o.ID_KEZELO into os
                    from o in os.DefaultIfEmpty()
                    where k.IF_EGYSEG == egyseg && k.ID_KARTONOZVA >= tol && k.ID_KARTONOZVA <= ig
                    orderby k.ID_KARTONOZVA
                    select new FeszKartonozo_Q(k.IF_BETEG, null, null, b.TAJ, b.BETEGNEME, b.BETEGNEV, b.LEANYNEV, b.VAROS, b.CIM,
                        b.ANYJANEV, b.SZULDAT, b.TEMP_BETEG, k.ID_KARTONOZVA, k.IF_EGYSEG, k.IF_BETEG, kz.KEZELONEV, k.FI_KEZELO,
                        k.TIPUS, k.FI_KONZ_EGYSEG, k.DATUM, k.id_kart, k.MEGJ, null, b.PID, k.MEGREKEZETT, k.elo_sorsz,
                        k.FI_KONZILIUM, k.FI_ELOJEGYZETT, k.elo_sorsz, h.FI_FE_V_JELLEG_TIPKOD, h.FI_KEZELOORVOS, k.FIZETVE,
                        Db.FE_MUNKAVALLALO.Where(m => m.FI_BETEG == k.IF_BETEG).Select(m => (int?)m.ID_MUNKAVALLALO).FirstOrDefault(),
                        o.KEZELONEV, (int?)k.IF_EGYSEG))
                .ToList();
        }
        catch (Exception e)
        {
            As.LogTableInsert(nameof(GetFeszKartonozo), "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            return new List<FeszKartonozo_Q>();
        }
    }

    /// <summary>
    /// Workers (FE_MUNKAVALLALO) by their workplace: the assignments (FE_BEOSZTAS, not archived) to a
    /// job role (FE_MUNKAKOR: employer) at a plant (FE_UZEM: site). Each filter that is given narrows
    /// the list: employer, site, plant, job role; staff and applicant number (exact); TAJ (spaces and
    /// dashes left out); name (beginning); birth date (day). A worker appears once, by name.
    /// Id_beteg is the worker's patient record (0 when he has none), Dolgozo the worker id, Munnev
    /// and Muncim the employer and site of his first matching assignment. kezelo goes to the log.
    /// </summary>
    public List<BetegSearch_Lista> GetMindenBetegByMkhely(SearchBetegMkhely s, decimal kezelo)
    {
        try
        {
            var q = from b in Db.FE_BEOSZTAS
                    join mk in Db.FE_MUNKAKOR on b.FI_MUNKAKOR equals (decimal?)mk.ID_MUNKAKOR
                    join u in Db.FE_UZEM on b.FI_UZEM equals (decimal?)u.ID_UZEM
                    join t in Db.FE_TELEPHELY on u.FI_TELEPHELY equals t.ID_TELEPHELY
                    join ma in Db.FE_MUNKAADO on mk.FI_MUNKAADO equals ma.ID_MUNKAADO
                    join d in Db.FE_MUNKAVALLALO on b.FI_MUNKAVALLALO equals (decimal?)d.ID_MUNKAVALLALO
                    where b.ARCHIV != "I" || b.ARCHIV == null
                    select new { d, ma, t, b, mk };
            if (s.ID_MUNKAADO != null) q = q.Where(x => x.ma.ID_MUNKAADO == s.ID_MUNKAADO);
            if (s.ID_TELEPHELY != null) q = q.Where(x => x.t.ID_TELEPHELY == s.ID_TELEPHELY);
            if (s.ID_UZEM != null) q = q.Where(x => x.b.FI_UZEM == s.ID_UZEM);
            if (s.ID_MUNKAKOR != null) q = q.Where(x => x.mk.ID_MUNKAKOR == s.ID_MUNKAKOR);
            if (!string.IsNullOrEmpty(s.TORZSSZAM)) q = q.Where(x => x.d.torzsszam == s.TORZSSZAM);
            if (!string.IsNullOrEmpty(s.PALYAZOSZAM)) q = q.Where(x => x.d.PALYAZOSZAM == s.PALYAZOSZAM);
            if (!string.IsNullOrEmpty(s.Taj))
            {
                string taj = s.Taj.Replace(" ", "").Replace("-", "");
                q = q.Where(x => x.d.TAJ.Replace(" ", "").Replace("-", "") == taj);
            }
            if (!string.IsNullOrEmpty(s.Nev)) q = q.Where(x => x.d.NEV.StartsWith(s.Nev));
            if (s.SzulDate != null)
            {
                DateTime nap = s.SzulDate.Value.Date, masnap = nap.AddDays(1);
                q = q.Where(x => x.d.SZULDAT >= nap && x.d.SZULDAT < masnap);
            }
            var talalat = q.OrderBy(x => x.d.NEV).ThenBy(x => x.b.ID_BEOSZTAS)
                .Select(x => new
                {
                    x.d.ID_MUNKAVALLALO, x.d.FI_BETEG, x.d.TAJ, x.d.NEME, x.d.NEV, x.d.SZULNEV, x.d.ALVAROS, x.d.ALCIM,
                    x.d.ANYJANEVE, x.d.SZULDAT, Munnev = x.ma.MUNKAADO_NEVE, Muncim = x.t.NEV, x.d.EMAIL1, x.d.torzsszam,
                    x.d.PALYAZOSZAM
                })
                .ToList();
            return talalat.DistinctBy(x => x.ID_MUNKAVALLALO)
                .Select(x => new BetegSearch_Lista(x.FI_BETEG ?? 0, null, null, null, null, null, x.TAJ, x.NEME, x.NEV, x.SZULNEV,
                    x.ALVAROS, x.ALCIM, x.ANYJANEVE, x.SZULDAT, x.Munnev, x.Muncim, null, null, null, null, null, null, null, null,
                    x.EMAIL1, null, null, x.torzsszam, x.PALYAZOSZAM, 0, null, (int)x.ID_MUNKAVALLALO, false, null, null))
                .ToList();
        }
        catch (Exception e)
        {
            As.LogTableInsert(nameof(GetMindenBetegByMkhely), "select", e.InnerException?.Message ?? e.Message, kezelo);
            return new List<BetegSearch_Lista>();
        }
    }

    /// <summary>
    /// The visits (HISTORY) of unit egyseg that began on the day of datum (today when no date is
    /// given), in arrival order, with the patient (BETEG), examination type, doctor, employer and
    /// whether the visit is closed.
    /// </summary>
    public List<NapiBetegRec> GetNapiBetegLista(decimal egyseg, DateTime? datum)
    {
        try
        {
            DateTime nap = (datum ?? DateTime.Now).Date, masnap = nap.AddDays(1);
            return (from h in Db.HISTORY
                    join b in Db.BETEG on h.FI_BETEG equals b.ID_BETEG
                    join o in Db.KEZELO on h.FI_KEZELOORVOS equals (decimal?)o.ID_KEZELO into os
                    from o in os.DefaultIfEmpty()
                    join ma in Db.FE_MUNKAADO on h.FI_MUNKAADO equals (decimal?)ma.ID_MUNKAADO into mas
                    from ma in mas.DefaultIfEmpty()
                    where h.FI_EGYSEG == egyseg && h.ERKEZESIDO >= nap && h.ERKEZESIDO < masnap
                    orderby h.ERKEZESIDO
                    select new NapiBetegRec(h.ID_HISTORY, h.FI_BETEG, h.ERKEZESIDO, h.TAVOZASIDO, b.TAJ, b.BETEGNEV, b.SZULDAT,
                        h.FI_FE_V_JELLEG_TIPKOD, o.KEZELONEV, ma.MUNKAADO_NEVE, h.HISTLEZARVA))
                .ToList();
        }
        catch (Exception e)
        {
            As.LogTableInsert(nameof(GetNapiBetegLista), "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            return new List<NapiBetegRec>();
        }
    }
}
