/*
 * Reads and writes the records behind an examination status sheet through the shared `Db` context,
 * and reports every failure through `As.LogTableInsert`. The readers load one `HISTORY` row, one
 * examination text row with its line breaks normalised, or restriction lists and lookup lists. On
 * failure they return null or an empty list. The writers save the examination and then its text
 * row, or a list of linked examination rows, or close an examination by updating `FE_VIZSGALAT`
 * and then `HISTORY`. Writers return "" on success and a `Cc`-wrapped message on failure, and each
 * `SaveChanges` commits separately, so steps already saved stay saved when a later one fails.
 */
using System.Text.RegularExpressions;
using Elojegyzes.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Elojegyzes.Models;
using System.Linq;
using Elojegyzes.Models.Fesz;
using static System.Linq.Queryable;
using static System.Linq.Enumerable;


namespace Elojegyzes;

public partial class FESZService
{
    /// <summary>
    /// Looks up one history row by its key and builds the `HistoryClass` inside the query.
    /// `SingleOrDefault` gives null when no row matches and throws when more than one does. Both
    /// catch blocks log the inner message when there is one and fall through to null, so a caller
    /// gets null both for "not found" and for "failed".
    /// </summary>
    public HistoryClass GetHistoryOneClass(decimal id)
    {
        try
        {
            // The constructor arguments are positional, so their order must match the
            // `HistoryClass` constructor parameters exactly; adding a column means changing both
            // places.
            var one = Db.HISTORY
            .Where(t => t.ID_HISTORY == id)
            .Select(t => new HistoryClass(t.ID_HISTORY, t.FI_BETEG, t.FI_EGYSEG, t.FI_KEZELOORVOS, t.FI_FELVIVO, t.FI_LEZARO, t.FI_BEKULDO, t.HISTTIPUS, t.ERKEZESIDO, t.TAVOZASIDO, t.HISTLEZARVA, t.MEGJEGYZES, t.FI_KEZELO, t.MODDATUM, t.BIZALMAS, t.FI_BEKORV, t.FI_HBCS, t.FI_FO_BNO, t.FI_HBCS_BEOLV, t.VARHATO_TAV, t.FI_HBCS_GYOGYI, t.NAPLO, t.FI_OJOTE, t.FI_RTERDIJ, t.BEUT_KELTE, t.ELOJEGYZ_DATUM, t.SEPCI, t.SPECI, t.RTERDIJ_KODOK, t.LELETEZVE, t.FI_MODOSITO, t.OLD_ID, t.FI_MUNKAADO, t.FI_FE_V_JELLEG_TIPKOD, t.FI_BEOSZTAS, t.FI_SZAKMA, t.FI_KEZELOORVOS_2, t.ELO_SORSZ, t.FI_NOVER, t.FI_LEZARO_ORVOS, t.FI_LEZARO_NOVER, t.PUBLIKALANDO, t.PUBLIKALT, t.CATO, t.FI_SBO_FELV_JELLEG, t.FI_SBO_KISERO_SZEMELY, t.FI_SBO_BETEG_STATUSZA, t.status, t.erad_kesz, t.KORLAP_ATADVA, t.LELEGEZTETTVE, t.FI_KEZELOSZOBA, t.MINTAVETEL_DATUM, t.NET_KOD, t.PIC_ID))
                .SingleOrDefault();

            return one;
        }
        catch (DbUpdateException ex)
        {
            As.LogTableInsert("GetHistoryOneClass", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
        }
        catch (Exception ex)
        {
            As.LogTableInsert("GetHistoryOneClass", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
        }
        return null;
    }

    /// <summary>
    /// Reads the free-text part of an examination, whose key `IF_VIZSGALAT` equals the examination
    /// id. `AsNoTracking` keeps this read-only row out of the change tracker that the save methods
    /// below rely on.
    /// </summary>
    public FeszStatuszTextRec GetFeszStatuszText(decimal id)
    {
        try
        {
            FE_VIZSGALAT_TEXT one = Db.FE_VIZSGALAT_TEXT
                .AsNoTracking()
                .Where(t => t.IF_VIZSGALAT == id)
                .FirstOrDefault();

            if (one is null)
                return null;

            // All twelve text fields pass through `NormalizeSortorok`, so the returned record only
            // ever carries "\n" line breaks, whatever the stored text used.
            return new FeszStatuszTextRec(one.IF_VIZSGALAT, NormalizeSortorok(one.PANASZ), NormalizeSortorok(one.BOR), NormalizeSortorok(one.MIRIGY), NormalizeSortorok(one.CSONT), NormalizeSortorok(one.SZAJ), NormalizeSortorok(one.FOGAZAT), NormalizeSortorok(one.TUDO), NormalizeSortorok(one.SZIV), NormalizeSortorok(one.ERRENDSZER), NormalizeSortorok(one.HAS), NormalizeSortorok(one.IDEG), NormalizeSortorok(one.KIEG));
        }
        catch (DbUpdateException ex)
        {
            As.LogTableInsert("GetFeszStatuszText", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
        }
        catch (Exception ex)
        {
            As.LogTableInsert("GetFeszStatuszText", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
        }
        return null;
    }

    /// <summary>
    /// Turns every line-break style into a single "\n". Null and empty input come back unchanged.
    /// The pattern tries "\r\n" before the lone characters, so a Windows pair becomes one break
    /// rather than two: "a\r\nb\rc" becomes "a\nb\nc".
    /// </summary>
    public string NormalizeSortorok(string szoveg)
    {
        if (string.IsNullOrEmpty(szoveg))
            return szoveg;
        return Regex.Replace(szoveg, @"\r\n|\r|\n", "\n");
    }



    /// <summary>
    /// Saves a status sheet in two committed steps: first the examination row, then its text row.
    /// Returns "" when both saves succeed.
    /// </summary>
    public string GetStatuszLapSave(StatuszLap s)
    {
        FE_VIZSGALAT fv = new FE_VIZSGALAT();
        StatuszLap.Vizsg v = s.vizsgalatSave.vizsg;
        // A positive id loads the existing row with `Find`, which the context then tracks, so the
        // plain assignments below are enough for `SaveChanges` to update it. Otherwise a new
        // entity with id 0 is built, and that 0 later decides that it must be added.
        if (v.ID_VIZSGALAT > 0)
        {
            fv = Db.FE_VIZSGALAT.Find(v.ID_VIZSGALAT);
        }
        else
        {
            fv.ID_VIZSGALAT = 0;
        }



        fv.FI_UZEM = v.FI_UZEM;
        fv.FI_MUNKAKOR = v.FI_MUNKAKOR;
        fv.FI_MUNKAVALLALO = v.FI_MUNKAVALLALO;
        // Only an empty string or exactly one space is stored as NULL; any other value, including
        // null or two spaces, is copied as it is.
        if (v.JELLEG_KOD == "" || v.JELLEG_KOD == " ")
        {
            fv.JELLEG_KOD = null;
        }
        else
        {
            fv.JELLEG_KOD = v.JELLEG_KOD;
        }

        fv.FI_KEZELO = v.FI_KEZELO;



        fv.PANASZ = v.PANASZ;
        fv.FELTETEL = v.FELTETEL;
        fv.BNO = v.BNO;
        fv.DIAGNOZIS = v.DIAGNOZIS;
        fv.TERAPIA = v.TERAPIA;
        fv.JAVASLAT = v.JAVASLAT;
        fv.FI_HISTORY = v.FI_HISTORY;
        fv.JVER1 = v.JVER1;
        fv.JVER2 = v.JVER2;
        fv.BVER1 = v.BVER1;
        fv.BVER2 = v.BVER2;
        fv.PULZUS = v.PULZUS;
        fv.TESTMAG = v.TESTMAG;
        fv.SULY = v.SULY;
        fv.MASOLT = v.MASOLT;
        fv.DATUM_E = v.DATUM_E;
        fv.DATUM_V = v.DATUM_V;
        fv.SZ_JOBB_NEKLUL = v.SZ_JOBB_NEKLUL;
        fv.SZ_BAL_NELKUL = v.SZ_BAL_NELKUL;
        fv.SZ_JOBB = v.SZ_JOBB;
        fv.SZ_BAL = v.SZ_BAL;
        fv.VIZUS = v.VIZUS;
        fv.HALLAS = v.HALLAS;
        fv.VIZELET = v.VIZELET;
        fv.LEGZESFUNKCIO = v.LEGZESFUNKCIO;
        fv.VERCUKOR = v.VERCUKOR;
        fv.JOBB_DIOPTRIA = v.JOBB_DIOPTRIA;
        fv.BAL_DIOPTRIA = v.BAL_DIOPTRIA;
        fv.LENCSEVEL_JOBB = v.LENCSEVEL_JOBB;
        fv.LENCSEVEL_BAL = v.LENCSEVEL_BAL;
        fv.SZ_JOBB_NEKLUL_TAVOL = v.SZ_JOBB_NEKLUL_TAVOL;
        fv.SZ_BAL_NELKUL_TAVOL = v.SZ_BAL_NELKUL_TAVOL;
        fv.SZ_JOBB_TAVOL = v.SZ_JOBB_TAVOL;
        fv.SZ_BAL_TAVOL = v.SZ_BAL_TAVOL;
        fv.LENCSEVEL_JOBB_TAVOL = v.LENCSEVEL_JOBB_TAVOL;
        fv.LENCSEVEL_BAL_TAVOL = v.LENCSEVEL_BAL_TAVOL;
        fv.FVC = v.FVC;
        fv.FEV1 = v.FEV1;
        fv.PEF = v.PEF;
        fv.FEV1_SZ = v.FEV1_SZ;
        fv.jogsi_temp = v.jogsi_temp;
        fv.PALYAZOSZAM = v.PALYAZOSZAM;
        fv.TORZSSZAM = v.TORZSSZAM;
        fv.KULSOS = v.KULSOS;

        // Only new entities are added; rows loaded by `Find` are already tracked, and adding them
        // would make EF try to insert them.
        if (fv.ID_VIZSGALAT == 0)
        {
            Db.FE_VIZSGALAT.Add(fv);
        }


        try
        {
            // The log is written before saving and is keyed by the incoming id, so for a new
            // examination the log entry carries that id, not the key the save assigns.
            As.DbLog("FE_VIZSGALAT|" + v.ID_VIZSGALAT, "save", Newtonsoft.Json.JsonConvert.SerializeObject(fv), "GetStatuszLapSave-alap");
            Db.SaveChanges();

            // The text row is linked through the examination id read back from `fv` after the
            // first `SaveChanges`, so the examination must be saved first; for a new examination
            // this is the key that save produced.
            decimal vizsg = fv.ID_VIZSGALAT;
            FE_VIZSGALAT_TEXT ft = new FE_VIZSGALAT_TEXT();
            StatuszLap.Text t = s.vizsgalatSave.text;
            // `IF_VIZSGALAT` is both the key of the text row and its link to the examination, so a
            // new text row gets a nonzero id before it is added. A separate flag is therefore
            // needed to tell insert from update.
            bool ujSor = true;

            if (t.IF_VIZSGALAT > 0)
            {
                ft = Db.FE_VIZSGALAT_TEXT.Find(t.IF_VIZSGALAT);
                ujSor = false;
            }
            else
            {
                ft.IF_VIZSGALAT = vizsg;
            }
            ft.PANASZ = t.Panasz;
            ft.BOR = t.Bor;
            ft.MIRIGY = t.Mirigy;
            ft.CSONT = t.Csont;
            ft.SZAJ = t.Szaj;
            ft.FOGAZAT = t.Fogazat;
            ft.TUDO = t.Tudo;
            ft.SZIV = t.Sziv;
            ft.ERRENDSZER = t.Errendszer;
            ft.HAS = t.Has;
            ft.IDEG = t.Ideg;
            ft.KIEG = t.Kieg;
            if (ujSor)
            {
                Db.FE_VIZSGALAT_TEXT.Add(ft);
            }

            try
            {
                // This second save has its own handlers. If it fails, the examination row
                // committed above stays saved and the caller still gets the failure message.
                As.DbLog("FE_VIZSGALAT_TEXT|" + t.IF_VIZSGALAT, "save", Newtonsoft.Json.JsonConvert.SerializeObject(ft), "GetStatuszLapSave-text");
                Db.SaveChanges();
                return "";
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("GetFeszStatuszText", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return Cc("Nem sikerült a mentés.");
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetFeszStatuszText", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return Cc("Nem sikerült a mentés.");
            }
        }
        catch (DbUpdateException ex)
        {
            As.LogTableInsert("GetFeszStatuszText", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return Cc("Nem sikerült a mentés.");
        }
        catch (Exception ex)
        {
            As.LogTableInsert("GetFeszStatuszText", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return Cc("Nem sikerült a mentés.");
        }
    }

    /// <summary>
    /// Saves a list of linked examination rows in two passes. Each item is upserted and committed
    /// on its own, and the method returns at the first failure, leaving earlier items saved. An
    /// empty list saves nothing and returns "".
    /// </summary>
    public string Kotvizsgsave(List<FeszKotVizsgalatokRec> v)
    {
        FeszKotVizsgalatokRec one;
        FE_KOT_VIZSGALATOK fe_kot_v = new FE_KOT_VIZSGALATOK(); ;
        for (int i = 0; i < v.Count; i++)
        {
            one = v[i];
            fe_kot_v = new FE_KOT_VIZSGALATOK();
            if (one.ID_KOT_VIZSG > 0)
            {
                fe_kot_v = Db.FE_KOT_VIZSGALATOK.Find(one.ID_KOT_VIZSG);
            }
            else
            {
                fe_kot_v.ID_KOT_VIZSG = 0;
            }
            fe_kot_v.FI_KOD = one.FI_KOD;
            fe_kot_v.FI_MUNKAVALLALO = one.FI_MUNKAVALLALO;
            // An `FI_VIZSGALAT` of 0 means "not linked to an examination" and is stored as NULL.
            if (one.FI_VIZSGALAT == 0)
            {
                fe_kot_v.FI_VIZSGALAT = null;
            }
            else
            {
                fe_kot_v.FI_VIZSGALAT = one.FI_VIZSGALAT;
            }
            fe_kot_v.FI_KEZELO = one.FI_KEZELO;
            fe_kot_v.ELVEGZ_DATUM = one.ELVEGZ_DATUM;
            fe_kot_v.KOV_DATUM = one.KOV_DATUM;
            fe_kot_v.MODDATUM = one.MODDATUM;
            // Rows loaded by `Find` are tracked already; only fresh ones with id 0 are added.
            if (fe_kot_v.ID_KOT_VIZSG == 0)
            {
                Db.FE_KOT_VIZSGALATOK.Add(fe_kot_v);
            }

            try
            {
                As.DbLog("FE_KOT_VIZSGALATOK|" + fe_kot_v.ID_KOT_VIZSG, "save", Newtonsoft.Json.JsonConvert.SerializeObject(fe_kot_v), "Kotvizsgsave");
                Db.SaveChanges();
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("Kotvizsgsave", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return Cc("Nem sikerült a mentés.");
            }
            catch (Exception ex)
            {
                As.LogTableInsert("Kotvizsgsave", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return Cc("Nem sikerült a mentés.");
            }
        }

        // Utólagos jelölések -> jelző sor mentés
        for (int i = 0; i < v.Count; i++)
        {
            one = v[i];
            if (one.JELZES)
            {

                // A new entity is built each time because the previous one is still tracked by the
                // context, and reusing it would change that row instead of inserting.
                fe_kot_v = new FE_KOT_VIZSGALATOK();
                fe_kot_v.FI_KOD = one.FI_KOD;
                fe_kot_v.FI_MUNKAVALLALO = one.FI_MUNKAVALLALO;
                if (one.FI_VIZSGALAT == 0)
                {
                    fe_kot_v.FI_VIZSGALAT = null;
                }
                else
                {
                    fe_kot_v.FI_VIZSGALAT = one.FI_VIZSGALAT;
                }
                fe_kot_v.FI_KEZELO = one.FI_KEZELO;
                // The extra row has no completion date, takes its next date from `KOV` rather than
                // `KOV_DATUM`, and is stamped with the current time.
                fe_kot_v.ELVEGZ_DATUM = null;
                fe_kot_v.KOV_DATUM = one.KOV;
                fe_kot_v.MODDATUM = DateTime.Now;
                Db.FE_KOT_VIZSGALATOK.Add(fe_kot_v);

                try
                {
                    As.DbLog("FE_KOT_VIZSGALATOK|" + fe_kot_v.ID_KOT_VIZSG, "save", Newtonsoft.Json.JsonConvert.SerializeObject(fe_kot_v), "Kotvizsgsave-new");
                    Db.SaveChanges();
                }
                catch (DbUpdateException ex)
                {
                    As.LogTableInsert("Kotvizsgsave", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                    return Cc("Nem sikerült a mentés.");
                }
                catch (Exception ex)
                {
                    As.LogTableInsert("Kotvizsgsave", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                    return Cc("Nem sikerült a mentés.");
                }
            }
        }


        return "";
    }

    /// <summary>
    /// Updates the examination when a sheet is saved or closed and then updates its history row.
    /// Which worker identifier is stored depends on `TIPUS` and on which numbers the worker
    /// actually has.
    /// </summary>
    public string FeszLezarasSave(FeszLezarasRec sor)
    {
        FeszMunkavallaloRec munkas = Munkas((int)sor.FI_MUNKAVALLALO, "D");
        string torzsszam = "";
        string palyazoszam = "";
        // `torzsszam` and `palyazoszam` only hold "1" when the worker has that number and ""
        // otherwise; they serve as flags for the override below.
        if (munkas.torzsszam != null && munkas.torzsszam != "")
        {
            torzsszam = "1";
        }
        if (munkas.PALYAZOSZAM != null && munkas.PALYAZOSZAM != "")
        {
            palyazoszam = "1";
        }

        FE_VIZSGALAT fv = new FE_VIZSGALAT();
        fv = Db.FE_VIZSGALAT.Find(sor.ID_VIZSGALAT);
        // When the examination does not exist, nothing is saved and "" is returned, the same as on
        // success.
        if (fv != null)
        {
            fv.FI_HISTORY = sor.FI_HISTORY;
            // `TIPUS` "0" stores the registry number and clears the applicant number; any other
            // value does the reverse.
            if (sor.TIPUS == "0") //torzs
            {
                fv.PALYAZOSZAM = null;
                fv.TORZSSZAM = munkas.torzsszam;
            }
            else // palyazo
            {
                fv.PALYAZOSZAM = munkas.PALYAZOSZAM;
                fv.TORZSSZAM = null;
            }
            // A worker with no registry number but with an applicant number always gets the
            // applicant number stored, even when `TIPUS` is "0". For example, `TIPUS` "0",
            // registry number empty and applicant number "P1" gives `PALYAZOSZAM` "P1" and
            // `TORZSSZAM` null.
            if (torzsszam == "" && palyazoszam == "1")
            {
                fv.PALYAZOSZAM = munkas.PALYAZOSZAM;
                fv.TORZSSZAM = null;
            }
            // An empty code keeps the stored `JELLEG_KOD`; a null code is not equal to "", so it
            // overwrites the stored value with null.
            if (sor.JELLEG_KOD != "")
            {
                fv.JELLEG_KOD = sor.JELLEG_KOD;
            }



            fv.PULZUS = sor.PULZUS;
            fv.BVER1 = sor.BVER1;
            fv.BVER2 = sor.BVER2;
            fv.JVER1 = sor.JVER1;
            fv.JVER2 = sor.JVER2;
            fv.TESTMAG = sor.TESTMAG;
            fv.SULY = sor.SULY;
            fv.EREDMENY = sor.EREDMENY;
            fv.FIZET = sor.FIZET;
            fv.KOVETKEZO = sor.KOVETKEZO;

            try
            {
                As.DbLog("FE_VIZSGALAT|" + fv.ID_VIZSGALAT, "save", Newtonsoft.Json.JsonConvert.SerializeObject(fv), "FeszLezarasSave");
                Db.SaveChanges();

                // The history row is changed only after the examination has been committed. If the
                // history row is missing, the examination stays updated and "" is returned.
                HISTORY h = new HISTORY();
                h = Db.HISTORY.Find(sor.FI_HISTORY);
                if (h != null)
                {
                    h.FI_LEZARO_NOVER = sor.FI_LEZARO_NOVER;
                    h.FI_LEZARO_ORVOS = sor.FI_LEZARO_ORVOS;

                    h.FI_FE_V_JELLEG_TIPKOD = sor.FI_FE_V_JELLEG_TIPKOD;
                    h.FI_KEZELOORVOS = sor.FI_KEZELOORVOS;
                    // `FOLYAMAT` "2" closes the case by setting the closed flag to "I" and the
                    // leave time to now. Any other value only updates the doctor, nurse and type
                    // fields.
                    if (sor.FOLYAMAT == "2") //lezárás
                    {
                        h.HISTLEZARVA = "I";
                        h.TAVOZASIDO = DateTime.Now;
                    }

                    try
                    {
                        As.DbLog("HISTORY|" + h.ID_HISTORY, "save", Newtonsoft.Json.JsonConvert.SerializeObject(h), "FeszLezarasSave-History");
                        Db.SaveChanges();
                    }
                    catch (DbUpdateException ex)
                    {
                        As.LogTableInsert("FeszLezarasSave", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                        return Cc("Nem sikerült a mentés.");
                    }
                    catch (Exception ex)
                    {
                        As.LogTableInsert("FeszLezarasSave", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                        return Cc("Nem sikerült a mentés.");
                    }
                }
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("FeszLezarasSave", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return Cc("Nem sikerült a mentés.");
            }
            catch (Exception ex)
            {
                As.LogTableInsert("FeszLezarasSave", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return Cc("Nem sikerült a mentés.");
            }
        }

        return "";
    }

    /// <summary>
    /// Returns up to 100 restrictions of one history row, ordered by ascending `MOD_DATUM`, so with
    /// more than 100 rows the most recently modified ones are left out. It is declared async but
    /// has no await, so it runs synchronously and returns a completed task.
    /// </summary>
    public async Task<List<KorlatozasokRec>> GetKorlatozasokFromHistory(decimal hist)
    {
        try
        {
            var top = 100;
            var list = Db.FE_KORLATOZAS
                .Where(t => t.FI_HISTORY == hist)
                .OrderBy(x => x.MOD_DATUM)
                .Take(top)
                .Select(t => new KorlatozasokRec(t.ID_KORL, t.LETREHOZAS_DATUM, t.DATUM, t.FI_FE_KORLATOZAS_TIPUS, t.MOD_DATUM, t.FI_FE_VIZSGALAT, t.FI_HISTORY, t.MEGJEGYZES)).ToList();

            // Each returned row costs one more query to look up its type name. A type that is not
            // found gets "n.a." instead of leaving `KATEGORIA` unset.
            foreach (KorlatozasokRec one in list)
            {
                var t1 = Db.FE_KORLATOZAS_TIPUS.Where(t => t.ID_KORL_TIPUS == one.FI_FE_KORLATOZAS_TIPUS).FirstOrDefault();
                if (t1 != null)
                {
                    one.KATEGORIA = t1.NEV;
                }
                else
                {
                    one.KATEGORIA = "n.a.";
                }

            }

            return list;
        }
        catch (DbUpdateException ex)
        {
            As.LogTableInsert("GetKorlatozasokFromHistory", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
        }
        catch (Exception ex)
        {
            As.LogTableInsert("GetKorlatozasokFromHistory", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
        }
        return new List<KorlatozasokRec>();
    }

    /// <summary>
    /// Lists only categories marked valid ("I"), ordered by their code; on any failure it logs and
    /// returns an empty list rather than null.
    /// </summary>
    public List<KorlatozasKategoria> GetKorlatozasKategoria()
    {

        try
        {

            var toReturn = Db.FE_KORLATOZAS_TIPUS_KAT
                .Where(t => t.ERVENYES == "I")
                .OrderBy(t => t.KAT)
                .Select(t => new KorlatozasKategoria(t.KAT, t.NEV))
                .ToList();


            return toReturn;
        }
        catch (DbUpdateException ex)
        {
            As.LogTableInsert("GetKorlatozasKategoria", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
        }
        catch (Exception ex)
        {
            As.LogTableInsert("GetKorlatozasKategoria", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
        }
        return new List<KorlatozasKategoria>();
    }

    /// <summary>
    /// Lists the valid restriction types of one category, ordered by name, for filling a selection
    /// after a category is chosen; an unknown category or a failure both give an empty list.
    /// </summary>
    public List<KorlatozasTipus> GetKorlatozasTipus(string kat)
    {

        try
        {

            var toReturn = Db.FE_KORLATOZAS_TIPUS
                .Where(t => t.KAT == kat && t.ERVENYES == "I")
                .OrderBy(t => t.NEV)
                .Select(t => new KorlatozasTipus(t.ID_KORL_TIPUS, t.KAT, t.NEV))
                .ToList();


            return toReturn;
        }
        catch (DbUpdateException ex)
        {
            As.LogTableInsert("GetKorlatozasTipus", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
        }
        catch (Exception ex)
        {
            As.LogTableInsert("GetKorlatozasTipus", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
        }
        return new List<KorlatozasTipus>();
    }



}
