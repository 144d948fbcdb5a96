/*
 * Saves an FE_JOGSI row built from a FeJogsiSaveRec and adds an FE_JOGSI_KORLATOZAS row for a
 * given pair only when none exists. It also runs two read queries: a name-prefix search over
 * PUPHA_GYOGYSZ and a newest-first HISTDOKUMENTUM_NAPLO list joined to KEZELO. Errors inside the
 * try blocks are passed to As.LogTableInsert and turned into a Cc message or an empty list instead
 * of being thrown. In both save paths the As.DbLog call comes before Db.SaveChanges.
 */
namespace Elojegyzes;

using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Elojegyzes.Models.Fesz;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;

public partial class FESZService
{
    public string JogsiSave(FeJogsiSaveRec o)
    {
        FE_JOGSI s = new();
        bool ujRekord = false;
        // -9 and any other id of zero or less both get a fresh id from us.GetIdOszto and create a
        // new row. Only a positive id loads an existing one.
        if (o.ID_JOGSI == -9)
        {
            s.ID_JOGSI = us.GetIdOszto("FE_JOGSI", "ID_JOGSI");
            ujRekord = true;
        }
        else
        {
            if (o.ID_JOGSI > 0)
            {
                // A row loaded by Find is already tracked, so the assignments below are saved
                // without calling Add.
                s = Db.FE_JOGSI.Find(o.ID_JOGSI)!;
            }
            else
            {
                s.ID_JOGSI = us.GetIdOszto("FE_JOGSI", "ID_JOGSI");
                ujRekord = true;
            }
        }
        s.FI_JTIPUS = o.FI_JTIPUS;
        s.FI_MUNKAVALLALO = o.FI_MUNKAVALLALO;
        s.ENG_SZAMA = o.ENG_SZAMA;
        s.ENG_TIPUS = o.ENG_TIPUS;
        s.FI_MUNKAKOR = o.FI_MUNKAKOR;
        s.ELVART = o.ELVART;
        s.ERVENYESSEGE = o.ERVENYESSEGE;
        s.MEGSZERZ_DATUM = o.MEGSZERZ_DATUM;
        s.FOK = o.FOK;
        s.CSOPORT = o.CSOPORT;
        s.KATEGORIA = o.KATEGORIA;
        s.OSSZEG = o.OSSZEG;

        // EV is only overwritten when positive. A zero keeps the stored value on an update and
        // leaves the default on a new row.
        if (o.EV > 0)
        {
            s.EV = o.EV;
        }
        // The recording time is reset to local now on every save, updates included.
        s.ROGZ_DATUM = DateTime.Now;

        if (ujRekord)
        {
            Db.FE_JOGSI.Add(s);
        }
        try
        {
            // The id is already set at this point, even for new rows, so the log key
            // "FE_JOGSI|<id>" is complete.
            As.DbLog("FE_JOGSI|" + s.ID_JOGSI, "save", JsonConvert.SerializeObject(s), "JogsiSave");
            Db.SaveChanges();
        }
        catch (DbUpdateException e)
        {
            As.LogTableInsert("JogsiSave", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            return Cc("Hiba a mentés során!");
        }
        catch (Exception e)
        {
            As.LogTableInsert("JogsiSave", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            return Cc("Hiba a mentés során!");
        }
        // An empty string means success here, while SaveJogsiKorlatozasok reports success as
        // Cc("Siker").
        return "";
    }

    public string SaveJogsiKorlatozasok(decimal id, decimal jogsi)
    {
        // Despite the name, count holds the first matching ID wrapped in GetNumberRec, or null
        // when the pair is absent.
        var count = Db.FE_JOGSI_KORLATOZAS.Where(x => x.FI_JOGSI == jogsi && x.FI_KORL_TIPUS == id).Select(x => new GetNumberRec(x.ID)).FirstOrDefault();
        if (count != null)
        {
            // A duplicate pair returns an empty string and writes nothing.
            return "";
        }
        else
        {
            string d;
            try
            {
                var ins = new FE_JOGSI_KORLATOZAS()
                {
                    FI_KORL_TIPUS = id,
                    FI_JOGSI = jogsi
                };
                Db.FE_JOGSI_KORLATOZAS.Add(ins);
                // ins.ID is read before saving, so the log key uses whatever value ID holds at
                // that moment.
                As.DbLog("FE_JOGSI_KORLATOZAS|" + ins.ID, "save", JsonConvert.SerializeObject(ins),
                    "SaveJogsiKorlatozasok");
                Db.SaveChanges();
                d = Cc("Siker");
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("SaveJogsiKorlatozasok", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                d = Cc("Hiba a mentés során!");
            }
            catch (Exception e)
            {
                As.LogTableInsert("SaveJogsiKorlatozasok", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                d = Cc("Hiba a mentés során!");
            }
            return d;
        }
    }

    public List<PuphaKeresoEgyszeru> GetPuphaSearchEgyszeru(string kulcs)
    {
        try
        {
            // The key "1" is replaced with "-9999" before the prefix match.
            if (kulcs == "1")
            {
                kulcs = "-9999";
            }
            // Only rows with ERV == "I" whose OEP_NEV starts with the key are kept, ordered by
            // OEP_NEV, with the three text fields trimmed.
            var p = (from tt in Db.PUPHA_GYOGYSZ.Where(p => p.OEP_NEV.StartsWith(kulcs) && p.ERV == "I").OrderBy(p => p.OEP_NEV)
                     select new
                     {
                         Id_gyogyszer = tt.ID_GYOGYSZ,
                         Oep_nev = tt.OEP_NEV.Trim(),
                         Oep_kisz = tt.OEP_KSZ.Trim(),
                         Hatoanyag = tt.HATOANYAG.Trim()
                     });
            // The query runs at ToList inside the try, so database errors reach the catch blocks.
            return p.Select(t => new PuphaKeresoEgyszeru(t.Id_gyogyszer, t.Oep_nev, t.Oep_kisz, t.Hatoanyag)).ToList();
        }
        catch (DbUpdateException e)
        {
            As.LogTableInsert("GetPuphaSearchEgyszeru", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
        }
        catch (Exception e)
        {
            As.LogTableInsert("GetPuphaSearchEgyszeru", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
        }
        // After a failure an empty list is returned, the same result as a search with no matches.
        return new List<PuphaKeresoEgyszeru>();
    }

    public List<HistDokNaplo> GetHistDokNaplo(decimal id, decimal leiras)
    {
        try
        {
            // The inner join drops log entries whose FI_KEZELO has no KEZELO row. Results come
            // newest first by MODDATUM.
            var listDok = (from h in Db.HISTDOKUMENTUM_NAPLO
                           join k in Db.KEZELO on h.FI_KEZELO equals k.ID_KEZELO
                           where (h.FI_HISTORY == id && h.FI_LEIRAS == leiras)
                           orderby h.MODDATUM descending
                           select new { id = h.ID_HISTDOKUMENTUM, datum = h.MODDATUM, kezelonev = k.KEZELONEV });
            return listDok.Select(t => new HistDokNaplo(t.id, t.datum, t.kezelonev)).ToList();
        }
        catch (DbUpdateException e)
        {
            As.LogTableInsert("GetHistDokNaplo", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
        }
        catch (Exception e)
        {
            As.LogTableInsert("GetHistDokNaplo", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
        }
        return new List<HistDokNaplo>();
    }
}
