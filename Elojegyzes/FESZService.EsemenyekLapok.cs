using Elojegyzes.Bll.Dto;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Elojegyzes.Models.Fesz;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes;

/// <summary>
/// Reads that the side panels of the FESZ visit workspace (FESZ/Esemenyek/FeszEsemenyek) call:
/// restrictions, diagnoses and procedures, vaccinations, driving-licence restrictions and
/// the EESZT licence, insurer codes and EESZT referrals. Written from their callers when the page
/// came into the build. Like the other FESZService reads, a failed query is logged and gives an empty answer.
/// </summary>
public partial class FESZService
{
    #region restrictions, diagnoses, procedures

    /// <summary>
    /// The restrictions of worker dolgozo's other examinations (all but vizsg), newest visit first, with
    /// the restriction type's name and the visit's arrival.
    /// </summary>
    public List<KorlatozasokKorabbiRec> GetKorlKorabbi(decimal dolgozo, decimal vizsg)
    {
        try
        {
            return (from k in Db.FE_KORLATOZAS
                    join v in Db.FE_VIZSGALAT on k.FI_VIZSGALAT equals (decimal?)v.ID_VIZSGALAT
                    join t in Db.FE_KORLATOZAS_TIPUS on k.FI_KORL_TIPUS equals (decimal?)t.ID_KORL_TIPUS into ts
                    from t in ts.DefaultIfEmpty()
                    join h in Db.HISTORY on v.FI_HISTORY equals (decimal?)h.ID_HISTORY into hs
                    from h in hs.DefaultIfEmpty()
                    where v.FI_MUNKAVALLALO == dolgozo && v.ID_VIZSGALAT != vizsg
                    orderby h.ERKEZESIDO descending, k.ID_KORLATOZAS
                    select new KorlatozasokKorabbiRec(k.ID_KORLATOZAS, k.FI_KORL_TIPUS ?? 0, v.ID_VIZSGALAT, k.JELLEG, k.SZOVEG,
                        t.NEV, t.KAT, false, (DateTime?)h.ERKEZESIDO))
                .ToList();
        }
        catch (Exception e)
        {
            As.LogTableInsert("GetKorlKorabbi", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
        }
        return new List<KorlatozasokKorabbiRec>();
    }

    /// <summary>
    /// The diagnoses of patient beteg's other visits (all but history) at unit egyseg (0: any unit),
    /// each code once.
    /// </summary>
    public List<DiagnozisKorabbiRec> GetDiagnozisKorabbiak(decimal beteg, decimal history, decimal egyseg)
    {
        try
        {
            return (from d in Db.DIAGNOZIS
                    join h in Db.HISTORY on d.FI_HISTORY equals h.ID_HISTORY
                    join b in Db._BNO on d.DIAGKOD equals b.ID_BNO
                    join t in Db._DIAGTIP on d.FI_DIAGTIP equals t.ID_DIAGTIP into ts
                    from t in ts.DefaultIfEmpty()
                    where h.FI_BETEG == beteg && h.ID_HISTORY != history && (egyseg == 0 || h.FI_EGYSEG == egyseg)
                    select new DiagnozisKorabbiRec(d.FI_DIAGTIP, (decimal?)d.DIAGKOD, b.BNONEV, b.BNOKOD, t.DIAGTIPNEV))
                .Distinct()
                .ToList();
        }
        catch (Exception e)
        {
            As.LogTableInsert("GetDiagnozisKorabbiak", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
        }
        return new List<DiagnozisKorabbiRec>();
    }

    /// <summary>
    /// The diagnoses of visit hist, Favorite "I" for codes the unit keeps among its favourites (EGYSBNO).
    /// </summary>
    public List<DiagnozisRec> GetDiagnozis(decimal hist, int egyseg)
    {
        try
        {
            decimal e = egyseg;
            return (from d in Db.DIAGNOZIS
                    join b in Db._BNO on d.DIAGKOD equals b.ID_BNO
                    join t in Db._DIAGTIP on d.FI_DIAGTIP equals t.ID_DIAGTIP into ts
                    from t in ts.DefaultIfEmpty()
                    where d.FI_HISTORY == hist
                    orderby d.ID_DIAGNOZIS
                    select new DiagnozisRec(d.ID_DIAGNOZIS, d.FI_HISTORY, d.FI_DIAGTIP, d.DIAGKOD, d.DIAGDATUM, d.FI_KEZELO, d.MODDATUM,
                        d.LATIN, d.TIPUS, d.NEM_OEP, false, b.BNOKOD, b.BNONEV, t.DIAGTIPNEV,
                        Db.EGYSBNO.Any(f => f.IF_EGYSEG == e && f.IF_BNO == d.DIAGKOD) ? "I" : "N"))
                .ToList();
        }
        catch (Exception ex)
        {
            As.LogTableInsert("GetDiagnozis", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
        }
        return new List<DiagnozisRec>();
    }

    /// <summary>
    /// Marks BNO code id a favourite of unit egyseg (the page's argument order of InsertBnoStarsync).
    /// </summary>
    public Task<string> BnoStar(decimal id, decimal egyseg) => InsertBnoStarsync(egyseg, id);

    /// <summary>
    /// The procedures of visit hist, Favorite "I" for those the unit keeps among its favourites (EGYSBEAV).
    /// </summary>
    public List<BeavatkRec> GetBeavatkozas(decimal hist, int egyseg) =>
        BeavKedvenc(GetBeavatkKorabbiakAll(new[] { hist }), egyseg);

    /// <summary>
    /// The procedures of patient beteg's other visits (all but history), Favorite as in GetBeavatkozas.
    /// </summary>
    public List<BeavatkRec> GetBeavatkKorabbiak(decimal beteg, decimal history, int egyseg)
    {
        try
        {
            decimal[] ids = Db.HISTORY.Where(h => h.FI_BETEG == beteg && h.ID_HISTORY != history).Select(h => h.ID_HISTORY).ToArray();
            return BeavKedvenc(GetBeavatkKorabbiakAll(ids), egyseg);
        }
        catch (Exception e)
        {
            As.LogTableInsert("GetBeavatkKorabbiak", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
        }
        return new List<BeavatkRec>();
    }

    /// <summary>
    /// The favourite procedures of unit egyseg (EGYSBEAV) that are in force, by code.
    /// </summary>
    public List<BeavatkRec> GetEgysOeno(int egyseg)
    {
        try
        {
            decimal e = egyseg;
            return (from f in Db.EGYSBEAV
                    join b in Db._BEAV on f.IF_BEAV equals b.ID_BEAV
                    where f.IF_EGYSEG == e && b.BEAVERV == "I"
                    orderby b.BEAVKOD
                    select new BeavatkRec(b.ID_BEAV, 0, b.BEAVKOD, 1, DateTime.Now, 0, b.BEAVNEV, b.NEMETPONT, 0, "", "I"))
                .ToList();
        }
        catch (Exception ex)
        {
            As.LogTableInsert("GetEgysOeno", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
        }
        return new List<BeavatkRec>();
    }

    private List<BeavatkRec> BeavKedvenc(List<BeavatkRec> lista, int egyseg)
    {
        decimal e = egyseg;
        var kedvenc = Db.EGYSBEAV.Where(f => f.IF_EGYSEG == e).Select(f => f.IF_BEAV).ToHashSet();
        return lista.Select(b => b with { Favorite = kedvenc.Contains(b.Id_beav) ? "I" : "N" }).ToList();
    }

    #endregion

    #region vaccinations, driving-licence restrictions, EESZT licence

    /// <summary>
    /// The vaccinations of patient beteg that are not archived, newest first.
    /// </summary>
    public List<OltasokListRec> GetOltasok(decimal beteg) => OltasokQuery(Db.OLTASOK.Where(o => o.FI_BETEG == beteg && (o.ARCHIV == null || o.ARCHIV != "I")));

    /// <summary>
    /// The vaccination id (of patient beteg), or null.
    /// </summary>
    public OltasokListRec GetOltasokOne(decimal id, decimal beteg) => OltasokQuery(Db.OLTASOK.Where(o => o.ID_OLTASOK == id && o.FI_BETEG == beteg)).FirstOrDefault();

    private List<OltasokListRec> OltasokQuery(IQueryable<OLTASOK> q)
    {
        try
        {
            return (from o in q
                    join el in Db.OLTASOK_ELLEN on o.FI_ELLEN equals (decimal?)el.ID_ELLEN into els
                    from el in els.DefaultIfEmpty()
                    join kb in Db.KEZELO on o.FI_BEADO equals (decimal?)kb.ID_KEZELO into kbs
                    from kb in kbs.DefaultIfEmpty()
                    join k in Db.KEZELO on o.FI_KEZELO equals (decimal?)k.ID_KEZELO into ks
                    from k in ks.DefaultIfEmpty()
                    orderby o.DATUM descending, o.ID_OLTASOK descending
                    select new OltasokListRec(o.ID_OLTASOK, o.FI_BETEG, o.FI_ELLEN, o.FI_HATOANYAG, o.FI_KEZELO, o.FI_BEADO, o.FI_GYOGYSZ,
                        o.DATUM, o.MUNKAKORHOZ, o.OLTOANYAG, o.HATOANYAG, o.SOR, o.GYSZAM, o.KOV_DATUM, o.ELOJEGYZ_DATUM, o.LEIRAS,
                        o.UTI_CEL, o.UTAZAS_IDEJE, o.UTAZAS_HOSSZA, o.MODDATUM, o.fe_vizsgalat, o.TALCA, o.AMPULLA_SZAMA, o.AMPULLA_RESZ,
                        o.BEADAS, o.REAKCIO, o.COVID, o.LEZART, o.FI_KART, o.ID_OLTASOK_II, o.KOCKAZAT, o.REAKCIO_VOLT, o.BEADAS_MODJA,
                        o.UTO_GONDOZAS, o.ARCHIV, o.TOROL_DATUM, o.FI_TORLO, o.HELYSZIN, o.DB, el.MEGNEV, o.OLTOANYAG, kb.KEZELONEV,
                        o.UTI_CEL, k.KEZELONEV, null))
                .ToList();
        }
        catch (Exception e)
        {
            As.LogTableInsert("GetOltasok", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
        }
        return new List<OltasokListRec>();
    }

    /// <summary>
    /// The restrictions of driving licence jogsi (FE_JOGSI_KORLATOZAS) with the restriction's and the
    /// licence type's names.
    /// </summary>
    public List<FeJogsiKorlatozasRec> GetJogsiKorlatozasJogsi(decimal jogsi)
    {
        try
        {
            return (from k in Db.FE_JOGSI_KORLATOZAS
                    join t in Db.FE_KORLATOZAS_TIPUS on k.FI_KORL_TIPUS equals t.ID_KORL_TIPUS into ts
                    from t in ts.DefaultIfEmpty()
                    join j in Db.FE_JOGSI on k.FI_JOGSI equals j.ID_JOGSI into js
                    from j in js.DefaultIfEmpty()
                    join jt in Db.FE_JOGSI_TIPUS on j.FI_JTIPUS equals (decimal?)jt.ID_JTIPUS into jts
                    from jt in jts.DefaultIfEmpty()
                    where k.FI_JOGSI == jogsi
                    orderby k.ID
                    select new FeJogsiKorlatozasRec(k.ID, k.FI_KORL_TIPUS, k.FI_JOGSI, t.NEV, jt.NEV))
                .ToList();
        }
        catch (Exception e)
        {
            As.LogTableInsert("GetJogsiKorlatozasJogsi", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
        }
        return new List<FeJogsiKorlatozasRec>();
    }

    /// <summary>
    /// A new EESZT driving-licence fitness certificate (VEN) for patient beteg: the patient's names,
    /// birth and address from BETEG, the unit's facility (EGYSEG_FESZ → FE_FESZ) as provider and the
    /// signed-in doctor; id 0, active, not yet sendable.
    /// </summary>
    public EesztJogositvanyRec EesztJogositvanyStarter(decimal beteg, UserModel.KezeloFullRec kezelo, int egyseg)
    {
        try
        {
            var b = Db.BETEG.AsNoTracking().FirstOrDefault(x => x.ID_BETEG == beteg);
            decimal feszId = Db.EGYSEG_FESZ.Where(e => e.IF_EGYSEG == egyseg).Select(e => e.IF_FESZ).FirstOrDefault();
            FE_FESZ fesz = Db.FE_FESZ.Find(feszId);
            var nev = NevDarabraszedoHelper(b?.BETEGNEV ?? "");
            var szulnev = NevDarabraszedoHelper(string.IsNullOrWhiteSpace(b?.LEANYNEV) ? b?.BETEGNEV ?? "" : b.LEANYNEV);
            var anyja = NevDarabraszedoHelper(b?.ANYJANEV ?? "");
            string irsz = b?.FI_IRSZ == null ? null : Db._IRSZ.Where(i => i.ID_IRSZ == b.FI_IRSZ).Select(i => i.IRSZ).FirstOrDefault();
            return new EesztJogositvanyRec(0, beteg, null, null, nev.VezetekNev, nev.KeresztNev, nev.KeresztNev2,
                szulnev.VezetekNev, szulnev.KeresztNev, szulnev.KeresztNev2, anyja.VezetekNev, anyja.KeresztNev, anyja.KeresztNev2,
                null, b?.SZUL_HELY, b?.SZULDAT, null, irsz, b?.VAROS, b?.CIM, null,
                null, null, null, fesz?.VAROS, DateTime.Today, null, null,
                fesz?.NEV, null, fesz?.IRSZ, fesz?.VAROS, fesz?.CIM1, fesz?.CIM2, null,
                kezelo?.KEZELONEV, kezelo?.BELEPOKOD, null, null, null, null, "N", StatusEnum.F_aktiv, null);
        }
        catch (Exception e)
        {
            As.LogTableInsert("EesztJogositvanyStarter", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
        }
        return null;
    }

    #endregion

    #region insurer codes, EESZT referrals

    /// <summary>
    /// The insurer (NEAK/OEP) codes of visit hist: the visit's referrer, doctors and log number
    /// (HISTORY) with its outpatient row (JAROBETEG, which SaveOepKodok writes), or null.
    /// </summary>
    public OepKodokRec GetOepKodokById(decimal hist)
    {
        try
        {
            return (from h in Db.HISTORY
                    join j in Db.JAROBETEG on h.ID_HISTORY equals j.IF_JAROBETEG into js
                    from j in js.DefaultIfEmpty()
                    where h.ID_HISTORY == hist
                    select new OepKodokRec(h.ID_HISTORY, h.FI_EGYSEG, h.FI_BEKORV, h.FI_BEKULDO, h.BIZALMAS, j.FI_FIZIOKERES, j.FI_CTKERES,
                        j.FI_KERESOKEP, j.FI_ELLJELLEG, j.FI_JARTOVSORS, j.FI_JARTERKAT, j.FI_ELLATAS_TIPUSA, j.FI_RONTGKERES, h.NAPLO,
                        j.VISSZRENDIDO, j.RECEPTSZAM, j.SESZKSZAM, j.FURDOSZAM, h.FI_KEZELOORVOS, (DateTime?)j.MODDATUM, j.FI_UTIKOLSTEG,
                        j.FI_LABKERES, j.FI_BALESETJELZ, j.FI_ALKOHOL, j.NAPZAR, j.FI_ESEM_STATUS, j.FI_KOD, h.FI_KEZELOORVOS_2, null))
                .FirstOrDefault();
        }
        catch (Exception e)
        {
            As.LogTableInsert("GetOepKodokById", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
        }
        return null;
    }

    /// <summary>
    /// The EESZT referrals of patient beteg (EESZT_BEUTALO) that are active, newest first, with the
    /// name of who wrote them.
    /// </summary>
    public List<EesztBeutaloListRec> EesztBeutList(decimal beteg, int kezelo)
    {
        try
        {
            return (from e in Db.EESZT_BEUTALO
                    join k in Db.KEZELO on e.FI_KEZELO equals (decimal?)k.ID_KEZELO into ks
                    from k in ks.DefaultIfEmpty()
                    where e.FI_BETEG == beteg && (e.AKTIV == null || e.AKTIV != "N")
                    orderby e.KIALLITAS descending, e.ID_EESZT_BEUTALO descending
                    select new EesztBeutaloListRec(e.ID_EESZT_BEUTALO, e.FI_HISTORY, e.FI_BETEG, e.FI_KEZELO, e.ALLAPOT, e.BEUTALOAZONOSITO,
                        e.KIALLITAS, e.ELLINTNEV, e.ELLEGYSNEV, k.KEZELONEV, e.EESZT_ID, e.EESZT_VERSION, e.EESZT_INTEGRATIONID))
                .ToList();
        }
        catch (Exception ex)
        {
            As.LogTableInsert("EesztBeutList", "select", ex.InnerException?.Message ?? ex.Message, kezelo);
        }
        return new List<EesztBeutaloListRec>();
    }

    #endregion
}
