/*
 * Reads lookup data for referral forms and a patient-workplace search, and saves referral records,
 * all through the shared Db context. The institution list feeds the unit list, whose unit code and
 * profession name can be passed to NeakRendelesKod and SzolgaltatasTip. The workplace search
 * narrows step by step: employers by name, then sites by employer key, then plants by site key.
 * Every method catches its own exceptions, passes the method name, an operation tag, an error
 * message and the kezelo value to As.LogTableInsert, and returns an empty or error result instead
 * of throwing.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;

namespace Elojegyzes;

public partial class FESZService
{
    #region EESZT
    
    /// <summary>
    /// Returns at most 50 public institution rows in whatever order the database yields them.
    /// kezelo is used only when logging errors.
    /// </summary>
    public List<IntezmenyValaszto_IntezmenyekRec> IntezmenyValaszto_Intezmenyek(decimal kezelo)
    {
        try
        {
            // The anonymous projection limits the query to seven columns before each row is
            // wrapped in the record type.
            return Db.EESZT_EUSZOLG_PUBLIKUS
                .Select(e => new
                {
                    e.ID_EESZT_EUSZOLG_PUBLIKUS,
                    e.EUSZOLG_AZONOSITO,
                    e.KOZPONTITORZS_NEV,
                    e.SZEKHELY_MEGYE,
                    e.SZEKHELY_IRSZ,
                    e.SZEKHELY_TELEPULES,
                    e.SZEKHELY_CIM
                })
                .Select(s=>new IntezmenyValaszto_IntezmenyekRec
                    (
                        s.ID_EESZT_EUSZOLG_PUBLIKUS,
                        s.EUSZOLG_AZONOSITO,
                        s.KOZPONTITORZS_NEV,
                        s.SZEKHELY_MEGYE,
                        s.SZEKHELY_IRSZ,
                        s.SZEKHELY_TELEPULES,
                        s.SZEKHELY_CIM
                    ))
                .Take(50)
                .ToList();
        }
        catch (DbUpdateException p)
        {
            // The inner exception's message is logged when there is one, otherwise the outer
            // message; the caller gets an empty list either way, so a failure looks the same as no
            // rows.
            As.LogTableInsert(nameof(IntezmenyValaszto_Intezmenyek), "select", p.InnerException == null ? p.Message : p.InnerException.Message, kezelo);
            return new List<IntezmenyValaszto_IntezmenyekRec>();
        }
        catch (Exception e)
        {
            As.LogTableInsert(nameof(IntezmenyValaszto_Intezmenyek), "select", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
            return new List<IntezmenyValaszto_IntezmenyekRec>();
        }
    }
    
    /// <summary>
    /// Overload with the same name that returns the organisational units and professions registered
    /// for one institution identifier, matched exactly and with no row limit.
    /// </summary>
    public List<IntezmenyValaszto_EgysegekRec> IntezmenyValaszto_Intezmenyek(string azonosito, decimal kezelo)
    {
        try
        {
            return Db.EESZT_EUSZOLG_ENGEDELY_PUBLIKUS
                .Where(e => (e.EUSZOLG_AZONOSITO == azonosito))
                .Select(e => new
                {
                    e.ID_EESZT_EUSZOLG_ENGEDELY_PUBLIKUS,
                    e.SZERVEZETI_EGYSEG_KOD,
                    e.SZERVEZETI_EGYSEG_NEV,
                    e.SZAKMA_KOD,
                    e.SZAKMA_NEV
                })
                .Select(s =>new IntezmenyValaszto_EgysegekRec 
                    (
                        s.ID_EESZT_EUSZOLG_ENGEDELY_PUBLIKUS,
                        s.SZERVEZETI_EGYSEG_KOD,
                        s.SZERVEZETI_EGYSEG_NEV,
                        s.SZAKMA_KOD,
                        s.SZAKMA_NEV
                    ))
                .ToList();
        }
        catch (DbUpdateException p)
        {
            // Errors are logged under the shared method name, so the identifier is added to the
            // operation tag to tell calls apart.
            As.LogTableInsert(nameof(IntezmenyValaszto_Intezmenyek), "select: " + azonosito, p.InnerException == null ? p.Message : p.InnerException.Message, kezelo);
            return new List<IntezmenyValaszto_EgysegekRec>();
        }
        catch (Exception e)
        {
            As.LogTableInsert(nameof(IntezmenyValaszto_Intezmenyek), "select: " + azonosito, e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
            return new List<IntezmenyValaszto_EgysegekRec>();
        }
    }
    
    /// <summary>
    /// Maps an organisational unit code to its NEAK code.
    /// </summary>
    public string NeakRendelesKod(string szervezetiEgysKod, decimal kezelo)
    {
        try
        {
            // FirstOrDefault yields null when no mapping row matches, while the catch branches
            // return "", so callers can tell a missing mapping from a failed query.
            return  Db.EESZT_NEAK_NNK_MAP.Where(n => n.SZERVEZETI_EGYSEG_ID == szervezetiEgysKod)
                                         .Select(n => n.RENDELES_NEAK_KOD)
                .FirstOrDefault();
        }
        catch (DbUpdateException p)
        {
            As.LogTableInsert(nameof(NeakRendelesKod), "select: " + szervezetiEgysKod, p.InnerException == null ? p.Message : p.InnerException.Message, kezelo);
            return "";
        }
        catch (Exception e)
        {
            As.LogTableInsert(nameof(NeakRendelesKod), "select: " + szervezetiEgysKod, e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
            return "";
        }
    }

    /// <summary>
    /// Looks up a service type code by exact match on its name; as in NeakRendelesKod, no match
    /// gives null and an error gives "".
    /// </summary>
    public string SzolgaltatasTip(string szakmaNev, decimal kezelo)
    { 
        try
        {
            return Db.EESZT_T_SZOLGALTATAS_TIPUS.Where(e => e.MEGNEVEZES == szakmaNev)
                                                .Select(e => e.KOD)
                                                .FirstOrDefault();
        }
        catch (DbUpdateException p)
        {
            As.LogTableInsert(nameof(SzolgaltatasTip), "select: " + szakmaNev, p.InnerException == null ? p.Message : p.InnerException.Message, kezelo);
            return "";
        }
        catch (Exception e)
        {
            As.LogTableInsert(nameof(SzolgaltatasTip), "select: " + szakmaNev, e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
            return "";
        }
    }

    /// <summary>
    /// Inserts a referral when s.ID_EESZT_BEUTALO is 0, otherwise updates the row with that key.
    /// Success returns "*" followed by the saved key; the catch branches return the text collected
    /// in visz instead, so a leading "*" marks success.
    /// </summary>
    public string SaveEesztBeutalo(EesztBeutaloRec s, decimal kezelo)
    {
        var visz = "";
        EESZT_BEUTALO beutalo = new();

        // A nonzero key replaces the new entity with the tracked one from Find, so the copied
        // fields become an update when SaveChanges runs.
        if (s.ID_EESZT_BEUTALO != 0)
        {
            beutalo = Db.EESZT_BEUTALO.Find(s.ID_EESZT_BEUTALO);
        }

        beutalo.FI_HISTORY = s.FI_HISTORY;
        beutalo.FI_BETEG = s.FI_BETEG;
        beutalo.FI_KEZELO = s.FI_KEZELO;
        // A null referral identifier is stored as an empty string; the other fields are copied as
        // given.
        beutalo.BEUTALOAZONOSITO = s.BEUTALOAZONOSITO ?? "";
        beutalo.BETEGERTESITES = s.BETEGERTESITES;
        beutalo.ORVOSERTESITES = s.ORVOSERTESITES;
        beutalo.BEUTALOOKA = s.BEUTALOOKA;
        beutalo.BEUTALOTIPUS = s.BEUTALOTIPUS;
        beutalo.BEUTALOINTTIPUS = s.BEUTALOINTTIPUS;
        beutalo.UTAZASIKTG = s.UTAZASIKTG;
        beutalo.UTAZASIUTALVANYSZAM = s.UTAZASIUTALVANYSZAM;
        beutalo.SZOLGALTATASTIPUS = s.SZOLGALTATASTIPUS;
        beutalo.KORELOZMENY = s.KORELOZMENY;
        beutalo.BEUTALOSZOVEG = s.BEUTALOSZOVEG;
        beutalo.KONZILIUM = s.KONZILIUM;
        beutalo.BNO = s.BNO;
        beutalo.TEK = s.TEK;
        beutalo.PAPIRALAPU = s.PAPIRALAPU;
        beutalo.TPSORONKIVUL = s.TPSORONKIVUL;
        beutalo.TPNAPLOSZAM = s.TPNAPLOSZAM;
        beutalo.SURGOSSEGI = s.SURGOSSEGI;
        
        // This field changes only when a value is supplied, so an update without it keeps the
        // stored value and a new record keeps the entity's default.
        if (s.BETEGSEGIDO != null)
        {
            beutalo.BETEGSEGIDO = s.BETEGSEGIDO.Value;
        }
        
        beutalo.ELLINTKOD = s.ELLINTKOD;

        // Names longer than 50 characters are cut to their first 49, so a 60-character name is
        // stored as 49 characters, while a 50-character name is kept whole.
        if (s.ELLINTNEV?.Length > 50)
        {
            beutalo.ELLINTNEV = s.ELLINTNEV.Substring(0, 49);
        }
        else
        {
            beutalo.ELLINTNEV = s.ELLINTNEV;
        }

        beutalo.ELLEGYSKOD = s.ELLEGYSKOD;

        if (s.ELLEGYSNEV?.Length > 50)
        {
            beutalo.ELLEGYSNEV = s.ELLEGYSNEV.Substring(0, 49);
        }
        else
        {
            beutalo.ELLEGYSNEV = s.ELLEGYSNEV;
        }

        beutalo.UTOLAGOSINTVALASZTAS = s.UTOLAGOSINTVALASZTAS;
        beutalo.TORLESOKA = s.TORLESOKA;
        beutalo.ALLAPOT = s.ALLAPOT;
        beutalo.FOGLALASID = s.FOGLALASID;
        beutalo.KIALLITAS = s.KIALLITAS;
        beutalo.ERVENYESSEG = s.ERVENYESSEG;
        beutalo.EESZT_ID = s.EESZT_ID;
        beutalo.EESZT_VERSION = s.EESZT_VERSION;
        // Each save marks the record active, including updates of an existing row.
        beutalo.AKTIV = "I";

        // Only new entities are added; adding a found entity again would treat it as new.
        if (s.ID_EESZT_BEUTALO == 0)
        {
            Db.EESZT_BEUTALO.Add(beutalo);
        }

        try
        {
            // The log call runs before SaveChanges, so its key and JSON show the entity as it was
            // before the database write; it is inside the try, so a logging failure is caught like
            // a save failure.
            As.DbLog("EESZT_BEUTALO|" + beutalo.ID_EESZT_BEUTALO.ToString(), "save", JsonConvert.SerializeObject(beutalo), "SaveEesztBeutalo");
            Db.SaveChanges();
            // The key is read after SaveChanges, so a new record returns the value the save
            // assigned.
            return "*" + beutalo.ID_EESZT_BEUTALO.ToString();
        }
        catch (DbUpdateException p)
        {
            As.LogTableInsert(nameof(SaveEesztBeutalo), "save", p.InnerException == null ? p.Message : p.InnerException.Message, kezelo);
            visz += Cc("Nem sikerült a mentés!");
        }
        catch (Exception e)
        {
            As.LogTableInsert(nameof(SaveEesztBeutalo), "save", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
            visz += Cc("Nem sikerült a mentés!");
        }

        // Reached only through a catch branch.
        return visz;
    }

    #endregion EESZT

    
    #region Betegek munkahelyének keresése

    /// <summary>
    /// Lists employers whose name contains the given text, as the first step of the workplace
    /// search; its keys feed BetegMkKeres_TelephelyList.
    /// </summary>
    public List<BetegMkhelyKeres_CegRec> BetegMkKeres_MunkAdoList(string Nev, decimal kezelo )
    {
        try
        {
            return Db.FE_MUNKAADO
                .Where(m => (m.MUNKAADO_NEVE.Contains(Nev)))
                .Select(m => new BetegMkhelyKeres_CegRec(m.ID_MUNKAADO, m.MUNKAADO_NEVE)).ToList();
        }
        catch (DbUpdateException p)
        {
            As.LogTableInsert(nameof(BetegMkKeres_MunkAdoList), "select", p.InnerException == null ? p.Message : p.InnerException.Message, kezelo);
            return new List<BetegMkhelyKeres_CegRec>();
        }
        catch (Exception e)
        {
            As.LogTableInsert(nameof(BetegMkKeres_MunkAdoList), "select", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
            return new List<BetegMkhelyKeres_CegRec>();
        }
    }
    
    /// <summary>
    /// Lists the sites of one employer by its key; a site key from here feeds
    /// BetegMkKeres_UzemList.
    /// </summary>
    public List<BetegMkhelyKeres_TelepRec> BetegMkKeres_TelephelyList(decimal Id_Ceg , decimal kezelo)
    {
        try
        {
            return Db.FE_TELEPHELY
                .Where(m => (m.FI_MUNKAADO == Id_Ceg))
                .Select(m => new BetegMkhelyKeres_TelepRec(m.ID_TELEPHELY, m.NEV)).ToList();
        }
        catch (DbUpdateException p)
        {
            As.LogTableInsert(nameof(BetegMkKeres_TelephelyList), "select", p.InnerException == null ? p.Message : p.InnerException.Message, kezelo);
            return new List<BetegMkhelyKeres_TelepRec>();
        }
        catch (Exception e)
        {
            As.LogTableInsert(nameof(BetegMkKeres_TelephelyList), "select", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
            return new List<BetegMkhelyKeres_TelepRec>();
        }
    }
    
    /// <summary>
    /// Lists the plants of one site, the last step of the search; as in the other lists, an error
    /// is logged and an empty list returned.
    /// </summary>
    public List<BetegMkhelyKeres_UzemRec> BetegMkKeres_UzemList(decimal Id_Telep , decimal kezelo)
    {
        try
        {
            return Db.FE_UZEM
                .Where(m => (m.FI_TELEPHELY == Id_Telep))
                .Select(m => new BetegMkhelyKeres_UzemRec(m.ID_UZEM, m.NEV)).ToList();
        }
        catch (DbUpdateException p)
        {
            As.LogTableInsert(nameof(BetegMkKeres_UzemList), "select", p.InnerException == null ? p.Message : p.InnerException.Message, kezelo);
            return new List<BetegMkhelyKeres_UzemRec>();
        }
        catch (Exception e)
        {
            As.LogTableInsert(nameof(BetegMkKeres_UzemList), "select", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
            return new List<BetegMkhelyKeres_UzemRec>();
        }
    }
    #endregion Betegek munkahelyének keresése
    
}
