using Elojegyzes_new.Bll;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes;

/// <summary>
/// What the FESZ printouts (PdfController: worker list, info sheet, overview sheet, mandatory
/// examinations, driving-fitness list, examination totals) read. Like the other FESZService reads, a
/// failed query is logged and gives an empty list.
/// </summary>
public partial class FESZService
{
    /// <summary>
    /// Worker dolgozo's master data (FE_MUNKAVALLALO), one row per job role assignment with the role,
    /// its employer, the plant and site and the role's validity (as DolgozoMunkakorView reads them);
    /// one row without role when he has none. Empty for an unknown worker.
    /// </summary>
    public List<MunkavallaloListaTorzsadatMunkakorok> Fe_ListaTorzsadatMunkakorok(int dolgozo)
    {
        try
        {
            decimal id = dolgozo;
            return (from m in Db.FE_MUNKAVALLALO
                    join mk in MunkakorokQuery(Db) on (decimal?)m.ID_MUNKAVALLALO equals mk.ID_MUNKAVALLALO into mks
                    from mk in mks.DefaultIfEmpty()
                    where m.ID_MUNKAVALLALO == id
                    orderby mk.BeosztasIdoszakKezd descending, mk.ID_BEOSZTAS descending
                    select new MunkavallaloListaTorzsadatMunkakorok(m.ID_MUNKAVALLALO, m.NEV, m.SZULHELY, m.ANYJANEVE, m.TAJ,
                        m.SZULDAT, m.ANTI_HB, mk.MUNKAKOR_NEV, mk.MunkaadoNev, mk.TelephelyNev, mk.UzemNev,
                        mk.MunkakorErvenyes, mk.MunkakorErvenyesVege, m.FI_BETEG))
                .ToList();
        }
        catch (Exception e)
        {
            As.LogTableInsert(nameof(Fe_ListaTorzsadatMunkakorok), "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            return new List<MunkavallaloListaTorzsadatMunkakorok>();
        }
    }

    /// <summary>
    /// The examinations (FE_VIZSGALAT) of visit history for the info sheet: kind, result, visit type,
    /// plant, role, site, the names of the restrictions set and the next examination's date.
    /// </summary>
    public List<FeInfoLapRec> FeInfoLap(decimal history) =>
        InfoLapSorok(nameof(FeInfoLap), h => h.ID_HISTORY == history);

    /// <summary>
    /// The same rows as FeInfoLap for patient beteg's other visits (the earlier fitness results),
    /// newest first.
    /// </summary>
    public List<FeInfoLapRec> FeInfoLapKorabbi(decimal history, decimal beteg) =>
        InfoLapSorok(nameof(FeInfoLapKorabbi), h => h.FI_BETEG == beteg && h.ID_HISTORY != history);

    private List<FeInfoLapRec> InfoLapSorok(string nev, System.Linq.Expressions.Expression<Func<HISTORY, bool>> feltetel)
    {
        try
        {
            var sorok = (from h in Db.HISTORY.Where(feltetel)
                         join v in Db.FE_VIZSGALAT on (decimal?)h.ID_HISTORY equals v.FI_HISTORY
                         join j in Db.FE_V_JELLEG on v.JELLEG_KOD equals j.JELLEG_KOD into js
                         from j in js.DefaultIfEmpty()
                         join t in Db.FE_V_JELLEG_TIP on h.FI_FE_V_JELLEG_TIPKOD equals t.KOD into ts
                         from t in ts.DefaultIfEmpty()
                         join e in Db.FE_EREDMENY_KOD on v.EREDMENY equals e.KOD into es
                         from e in es.DefaultIfEmpty()
                         join u in Db.FE_UZEM on v.FI_UZEM equals (decimal?)u.ID_UZEM into us
                         from u in us.DefaultIfEmpty()
                         join tp in Db.FE_TELEPHELY on u.FI_TELEPHELY equals tp.ID_TELEPHELY into tps
                         from tp in tps.DefaultIfEmpty()
                         join mk in Db.FE_MUNKAKOR on v.FI_MUNKAKOR equals (decimal?)mk.ID_MUNKAKOR into mks
                         from mk in mks.DefaultIfEmpty()
                         orderby h.ERKEZESIDO descending, v.ID_VIZSGALAT
                         select new
                         {
                             h.ID_HISTORY, v.ID_VIZSGALAT, h.ERKEZESIDO, Jelleg = j.NEV, Eredmeny = e.MEGNEV ?? v.EREDMENY,
                             Tipus = t.NEV, v.FI_MUNKAVALLALO, Uzem = u.NEV, Munkakor = mk.NEV, Telephely = tp.NEV, v.szoveg, v.KOVETKEZO
                         })
                .ToList();
            decimal[] vizsgalatok = sorok.Select(s => s.ID_VIZSGALAT).ToArray();
            var korlatozasok = (from k in Db.FE_KORLATOZAS
                                join kt in Db.FE_KORLATOZAS_TIPUS on k.FI_KORL_TIPUS equals (decimal?)kt.ID_KORL_TIPUS
                                where k.FI_VIZSGALAT != null && vizsgalatok.Contains(k.FI_VIZSGALAT.Value)
                                orderby k.ID_KORLATOZAS
                                select new { Vizsgalat = k.FI_VIZSGALAT.Value, kt.NEV })
                .ToList();
            return sorok.Select(s => new FeInfoLapRec(s.ID_HISTORY, s.ID_VIZSGALAT, s.ERKEZESIDO, s.Jelleg, s.Eredmeny, s.Tipus,
                    s.FI_MUNKAVALLALO, s.Uzem, s.Munkakor, s.Telephely,
                    string.Join(", ", korlatozasok.Where(k => k.Vizsgalat == s.ID_VIZSGALAT).Select(k => k.NEV)),
                    s.szoveg, s.KOVETKEZO))
                .ToList();
        }
        catch (Exception e)
        {
            As.LogTableInsert(nev, "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            return new List<FeInfoLapRec>();
        }
    }

    /// <summary>
    /// Patient beteg's occupational-health visits (those with an examination sheet), newest first:
    /// visit, date, visit type and examination kind; the overview sheet reads the rest by these visits.
    /// </summary>
    public List<FeAttekintoLap> GetAttekintoLap(decimal beteg)
    {
        try
        {
            return (from h in Db.HISTORY
                    join v in Db.FE_VIZSGALAT on (decimal?)h.ID_HISTORY equals v.FI_HISTORY
                    join j in Db.FE_V_JELLEG on v.JELLEG_KOD equals j.JELLEG_KOD into js
                    from j in js.DefaultIfEmpty()
                    join t in Db.FE_V_JELLEG_TIP on h.FI_FE_V_JELLEG_TIPKOD equals t.KOD into ts
                    from t in ts.DefaultIfEmpty()
                    where h.FI_BETEG == beteg
                    orderby h.ERKEZESIDO descending, v.ID_VIZSGALAT
                    select new FeAttekintoLap(h.ID_HISTORY, h.ERKEZESIDO, t.NEV, j.NEV))
                .ToList();
        }
        catch (Exception e)
        {
            As.LogTableInsert(nameof(GetAttekintoLap), "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            return new List<FeAttekintoLap>();
        }
    }

    /// <summary>
    /// The diagnoses of the visits history (BNO code and name, diagnosis type), by visit.
    /// </summary>
    public List<DiagnozisRec> GetDiagnozis(decimal[] history)
    {
        try
        {
            HashSet<decimal> ids = history.ToHashSet();
            return (from d in Db.DIAGNOZIS
                    join b in Db._BNO on d.DIAGKOD equals b.ID_BNO
                    join t in Db._DIAGTIP on d.FI_DIAGTIP equals t.ID_DIAGTIP into ts
                    from t in ts.DefaultIfEmpty()
                    where ids.Contains(d.FI_HISTORY)
                    orderby d.FI_HISTORY, d.ID_DIAGNOZIS
                    select new DiagnozisRec(d.ID_DIAGNOZIS, d.FI_HISTORY, d.FI_DIAGTIP, d.DIAGKOD, d.DIAGDATUM, d.FI_KEZELO, d.MODDATUM,
                        d.LATIN, d.TIPUS, d.NEM_OEP, false, b.BNOKOD, b.BNONEV, t.DIAGTIPNEV, "N"))
                .ToList();
        }
        catch (Exception e)
        {
            As.LogTableInsert(nameof(GetDiagnozis), "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            return new List<DiagnozisRec>();
        }
    }

    /// <summary>
    /// The examination sheets (FE_VIZSGALAT) of the visits history with their kind and the visit's
    /// date, newest first.
    /// </summary>
    public List<FeszVizsgalatClassLista> GetFeszVizsgalatLista(decimal[] history)
    {
        try
        {
            HashSet<decimal> ids = history.ToHashSet();
            return (from v in Db.FE_VIZSGALAT
                    join h in Db.HISTORY on v.FI_HISTORY equals (decimal?)h.ID_HISTORY
                    join j in Db.FE_V_JELLEG on v.JELLEG_KOD equals j.JELLEG_KOD into js
                    from j in js.DefaultIfEmpty()
                    where ids.Contains(h.ID_HISTORY)
                    orderby h.ERKEZESIDO descending, v.ID_VIZSGALAT
                    select new FeszVizsgalatClassLista(v.ID_VIZSGALAT, v.FI_HISTORY, h.ERKEZESIDO, v.JELLEG_KOD, j.NEV, v.PANASZ,
                        v.EREDMENY, v.DIAGNOZIS, v.JAVASLAT, v.JVER1, v.JVER2, v.BVER1, v.BVER2, v.PULZUS, v.TESTMAG, v.SULY,
                        v.KOVETKEZO, v.szoveg))
                .ToList();
        }
        catch (Exception e)
        {
            As.LogTableInsert(nameof(GetFeszVizsgalatLista), "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            return new List<FeszVizsgalatClassLista>();
        }
    }

    /// <summary>
    /// The workers whose next examination (KOVETKEZO of the examination sheet of their latest visit) falls between
    /// kezd and vege (both days included) in one of the job roles munkakorok (comma-separated role
    /// ids; empty: every role), with the examination's kind, plant, site and employer; by date.
    /// </summary>
    public List<KotVizsgListRec> KotVizsgList(string munkakorok, DateTime kezd, DateTime vege, decimal kezelo)
    {
        try
        {
            HashSet<decimal> kodok = Szamok(munkakorok);
            DateTime ig = vege.Date.AddDays(1);
            var q = from v in Db.FE_VIZSGALAT
                    join h in Db.HISTORY on v.FI_HISTORY equals (decimal?)h.ID_HISTORY
                    where v.KOVETKEZO >= kezd.Date && v.KOVETKEZO < ig
                          && !(from u in Db.FE_VIZSGALAT
                               join uh in Db.HISTORY on u.FI_HISTORY equals (decimal?)uh.ID_HISTORY
                               where u.FI_MUNKAVALLALO == v.FI_MUNKAVALLALO && uh.ERKEZESIDO > h.ERKEZESIDO
                               select u).Any()
                    select v;
            if (kodok.Count > 0)
                q = q.Where(v => v.FI_MUNKAKOR != null && kodok.Contains(v.FI_MUNKAKOR.Value));
            return (from v in q
                    join m in Db.FE_MUNKAVALLALO on v.FI_MUNKAVALLALO equals (decimal?)m.ID_MUNKAVALLALO
                    join j in Db.FE_V_JELLEG on v.JELLEG_KOD equals j.JELLEG_KOD into js
                    from j in js.DefaultIfEmpty()
                    join mk in Db.FE_MUNKAKOR on v.FI_MUNKAKOR equals (decimal?)mk.ID_MUNKAKOR into mks
                    from mk in mks.DefaultIfEmpty()
                    join ma in Db.FE_MUNKAADO on mk.FI_MUNKAADO equals ma.ID_MUNKAADO into mas
                    from ma in mas.DefaultIfEmpty()
                    join u in Db.FE_UZEM on v.FI_UZEM equals (decimal?)u.ID_UZEM into us
                    from u in us.DefaultIfEmpty()
                    join t in Db.FE_TELEPHELY on u.FI_TELEPHELY equals t.ID_TELEPHELY into ts
                    from t in ts.DefaultIfEmpty()
                    orderby v.KOVETKEZO, m.NEV
                    select new KotVizsgListRec(m.NEV, m.SZULDAT, m.torzsszam, v.KOVETKEZO, mk.NEV, j.NEV, u.NEV, t.NEV, ma.MUNKAADO_NEVE,
                        (decimal?)ma.ID_MUNKAADO ?? 0, (decimal?)t.ID_TELEPHELY ?? 0, (decimal?)u.ID_UZEM ?? 0, (decimal?)mk.ID_MUNKAKOR ?? 0))
                .ToList();
        }
        catch (Exception e)
        {
            As.LogTableInsert(nameof(KotVizsgList), "select", e.InnerException?.Message ?? e.Message, kezelo);
            return new List<KotVizsgListRec>();
        }
    }

    /// <summary>
    /// The driving-fitness (traffic) examinations of a period, from the stored list settings param:
    /// "doctor ids|examination kinds|from|to|doctor names|kind types|mode|label|visit types|", the
    /// ids comma-separated, the codes quoted ('A','B'). Mode "0" (the doctor sees everything) takes
    /// every traffic visit type (FE_V_JELLEG_TIP.tipus "1"), every kind and doctor; otherwise the named
    /// doctors, kinds and visit types (an empty list: all). One row per examination sheet: doctor,
    /// worker, kind, type, result, plant and role.
    /// </summary>
    public List<ForgalmiAlkalmasNyomtat> FeszForgalmiList(string param, decimal kezelo)
    {
        try
        {
            string[] p = param.Split('|');
            HashSet<decimal> orvosok = Szamok(p[0]);
            HashSet<string> jellegek = Kodok(p[1]);
            DateTime kezd = DateTime.Parse(p[2]).Date, ig = DateTime.Parse(p[3]).Date.AddDays(1);
            bool mind = p[6] == "0";
            HashSet<string> tipusok = Kodok(p[8]);

            var q = from h in Db.HISTORY
                    join v in Db.FE_VIZSGALAT on (decimal?)h.ID_HISTORY equals v.FI_HISTORY
                    join t in Db.FE_V_JELLEG_TIP on h.FI_FE_V_JELLEG_TIPKOD equals t.KOD
                    where h.ERKEZESIDO >= kezd && h.ERKEZESIDO < ig
                    select new { h, v, t };
            if (mind)
                q = q.Where(x => x.t.tipus == "1");
            else
            {
                if (orvosok.Count > 0) q = q.Where(x => x.h.FI_KEZELOORVOS != null && orvosok.Contains(x.h.FI_KEZELOORVOS.Value));
                if (jellegek.Count > 0) q = q.Where(x => jellegek.Contains(x.v.JELLEG_KOD));
                if (tipusok.Count > 0) q = q.Where(x => tipusok.Contains(x.t.KOD));
            }
            return (from x in q
                    join k in Db.KEZELO on x.h.FI_KEZELOORVOS equals (decimal?)k.ID_KEZELO into ks
                    from k in ks.DefaultIfEmpty()
                    join m in Db.FE_MUNKAVALLALO on x.v.FI_MUNKAVALLALO equals (decimal?)m.ID_MUNKAVALLALO into ms
                    from m in ms.DefaultIfEmpty()
                    join j in Db.FE_V_JELLEG on x.v.JELLEG_KOD equals j.JELLEG_KOD into js
                    from j in js.DefaultIfEmpty()
                    join e in Db.FE_EREDMENY_KOD on x.v.EREDMENY equals e.KOD into es
                    from e in es.DefaultIfEmpty()
                    join u in Db.FE_UZEM on x.v.FI_UZEM equals (decimal?)u.ID_UZEM into us
                    from u in us.DefaultIfEmpty()
                    join mk in Db.FE_MUNKAKOR on x.v.FI_MUNKAKOR equals (decimal?)mk.ID_MUNKAKOR into mks
                    from mk in mks.DefaultIfEmpty()
                    orderby k.KEZELONEV, x.h.ERKEZESIDO, m.NEV
                    select new ForgalmiAlkalmasNyomtat(k.BELEPOKOD ?? "", k.KEZELONEV, m.NEV, m.SZULDAT, m.ANYJANEVE, j.NEV, x.t.NEV,
                        x.h.FI_FE_V_JELLEG_TIPKOD, x.v.JELLEG_KOD, x.h.FI_KEZELOORVOS ?? 0, 1, e.MEGNEV ?? x.v.EREDMENY, x.h.ERKEZESIDO,
                        m.torzsszam, u.NEV, mk.NEV))
                .ToList();
        }
        catch (Exception e)
        {
            As.LogTableInsert(nameof(FeszForgalmiList), "select", e.InnerException?.Message ?? e.Message, kezelo);
            return new List<ForgalmiAlkalmasNyomtat>();
        }
    }

    /// <summary>
    /// The examination totals of a period, from the stored list settings param:
    /// "doctor ids|examination kinds|label|colour|visit types|from|to|" (ids comma-separated, codes
    /// quoted; an empty list: all): per visit and examination kind the worker, his birth date and TAJ,
    /// the date and the number of examination sheets; by date.
    /// </summary>
    public List<FeszVizsgalatOsszesen> VizsgOsszList(string param, decimal kezelo)
    {
        try
        {
            string[] p = param.Split('|');
            HashSet<decimal> orvosok = Szamok(p[0]);
            HashSet<string> jellegek = Kodok(p[1]);
            HashSet<string> tipusok = Kodok(p[4]);
            DateTime kezd = DateTime.Parse(p[5]).Date, ig = DateTime.Parse(p[6]).Date.AddDays(1);

            var q = from h in Db.HISTORY
                    join v in Db.FE_VIZSGALAT on (decimal?)h.ID_HISTORY equals v.FI_HISTORY
                    where h.ERKEZESIDO >= kezd && h.ERKEZESIDO < ig
                    select new { h, v };
            if (orvosok.Count > 0) q = q.Where(x => x.h.FI_KEZELOORVOS != null && orvosok.Contains(x.h.FI_KEZELOORVOS.Value));
            if (jellegek.Count > 0) q = q.Where(x => jellegek.Contains(x.v.JELLEG_KOD));
            if (tipusok.Count > 0) q = q.Where(x => tipusok.Contains(x.h.FI_FE_V_JELLEG_TIPKOD));
            var sorok = (from x in q
                         join m in Db.FE_MUNKAVALLALO on x.v.FI_MUNKAVALLALO equals (decimal?)m.ID_MUNKAVALLALO into ms
                         from m in ms.DefaultIfEmpty()
                         join j in Db.FE_V_JELLEG on x.v.JELLEG_KOD equals j.JELLEG_KOD into js
                         from j in js.DefaultIfEmpty()
                         select new { x.h.ID_HISTORY, x.h.ERKEZESIDO, m.NEV, m.SZULDAT, m.TAJ, Jelleg = j.NEV })
                .ToList();
            return sorok.GroupBy(s => new { s.ID_HISTORY, s.ERKEZESIDO, s.NEV, s.SZULDAT, s.TAJ, s.Jelleg })
                .OrderBy(g => g.Key.ERKEZESIDO).ThenBy(g => g.Key.NEV)
                .Select(g => new FeszVizsgalatOsszesen(g.Key.NEV, g.Key.SZULDAT ?? DateTime.MinValue, g.Key.Jelleg, g.Key.ERKEZESIDO,
                    g.Count(), g.Key.TAJ))
                .ToList();
        }
        catch (Exception e)
        {
            As.LogTableInsert(nameof(VizsgOsszList), "select", e.InnerException?.Message ?? e.Message, kezelo);
            return new List<FeszVizsgalatOsszesen>();
        }
    }

    /// <summary>Comma-separated ids (quotes and blanks ignored).</summary>
    private static HashSet<decimal> Szamok(string lista) =>
        Kodok(lista).Select(s => decimal.Parse(s, System.Globalization.CultureInfo.InvariantCulture)).ToHashSet();

    /// <summary>Comma-separated codes, each possibly in quotes ('A','B'); blanks dropped.</summary>
    private static HashSet<string> Kodok(string lista) =>
        (lista ?? "").Split(',').Select(s => s.Trim().Trim('\'')).Where(s => s != "").ToHashSet();
}
