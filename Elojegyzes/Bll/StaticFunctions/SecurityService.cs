using Elojegyzes.Data;
using Elojegyzes.Data.Entities;

namespace Elojegyzes.StaticFunctions;

/// <summary>
/// One visit of a worker as the occupational-health event list reads it. bizalmas is 1 for a
/// confidential visit (HISTORY.BIZALMAS "I") and 0 otherwise.
/// </summary>
public class DolgozoEsemenyRow
{
    public decimal id_history { get; set; }
    public decimal fi_beteg { get; set; }
    public decimal? fi_kezeloorvos { get; set; }
    public decimal fi_egyseg { get; set; }
    public DateTime erkezesido { get; set; }
    public DateTime? tavozasido { get; set; }
    public string histlezarva { get; set; }
    public string orvosnev { get; set; }
    public string egysegnev { get; set; }
    public string vizsgNagyNev { get; set; }
    public string vizsgalat { get; set; }
    public decimal? idvizsgala { get; set; }
    public string kat { get; set; }
    public string histtip { get; set; }
    public int bizalmas { get; set; }
}

/// <summary>
/// Queries over the visits of a worker that callers compose further on the same context.
/// </summary>
public class SecurityService(EloDbContext Db)
{
    /// <summary>
    /// The visits of the patient behind worker dolgozo (FE_MUNKAVALLALO.ID_MUNKAVALLALO, the id the
    /// visit workspace passes through FESZServiceAsync.GetFeszEsemenyekAsync), newest first,
    /// with the doctor, the unit, the examination sheet and its kind. Every join except the worker
    /// is a left join, so a visit without a sheet is listed too.
    /// </summary>
    public IQueryable<DolgozoEsemenyRow> Get_DolgozoFrissEsemenyek_Dolg(int dolgozo)
    {
        return from h in Db.HISTORY
               join d in Db.FE_MUNKAVALLALO on (decimal?)h.FI_BETEG equals d.FI_BETEG
               where d.ID_MUNKAVALLALO == dolgozo
               from o in Db.KEZELO.Where(o => o.ID_KEZELO == h.FI_KEZELOORVOS).DefaultIfEmpty()
               from e in Db.EGYSEG.Where(e => e.ID_EGYSEG == h.FI_EGYSEG).DefaultIfEmpty()
               from v in Db.FE_VIZSGALAT.Where(v => v.FI_HISTORY == h.ID_HISTORY).DefaultIfEmpty()
               from j in Db.FE_V_JELLEG.Where(j => v != null && j.JELLEG_KOD == v.JELLEG_KOD).DefaultIfEmpty()
               from t in Db.FE_V_JELLEG_TIP.Where(t => t.KOD == h.FI_FE_V_JELLEG_TIPKOD).DefaultIfEmpty()
               orderby h.ERKEZESIDO descending, h.ID_HISTORY descending
               select new DolgozoEsemenyRow
               {
                   id_history = h.ID_HISTORY,
                   fi_beteg = h.FI_BETEG,
                   fi_kezeloorvos = h.FI_KEZELOORVOS,
                   fi_egyseg = h.FI_EGYSEG,
                   erkezesido = h.ERKEZESIDO,
                   tavozasido = h.TAVOZASIDO,
                   histlezarva = h.HISTLEZARVA,
                   orvosnev = o != null ? o.KEZELONEV : "",
                   egysegnev = e != null ? e.EGYSEGNEV : "",
                   vizsgNagyNev = j != null ? j.NEV : null,
                   vizsgalat = v != null ? v.JELLEG_KOD : null,
                   idvizsgala = v != null ? (decimal?)v.ID_VIZSGALAT : null,
                   kat = t != null ? t.NEV : h.HISTTIPUS,
                   histtip = h.HISTTIPUS,
                   bizalmas = h.BIZALMAS == "I" ? 1 : 0
               };
    }
}
