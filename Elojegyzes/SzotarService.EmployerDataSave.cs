/*
 * Reads and writes the employer-side register tables through the Entity Framework context Db:
 * protective equipment, measurements, exposures, plant visits, plants, employers and job roles.
 * Every Save method follows the same path. It looks the record up by key with Find. It copies the
 * incoming record's fields onto that tracked entity when the key is positive, or builds a new
 * entity otherwise, mostly with a key from As.GetIdOszto. It then calls Db.SaveChanges once. Saves
 * return an empty string on success, or an As.Cc message after logging through As.LogTableInsert
 * with the method name and As.GetKezelo(). The two read methods return null or an empty string on
 * any exception instead of throwing.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using static Elojegyzes.Models.SzotarModel;
using Microsoft.EntityFrameworkCore;
using System;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace Elojegyzes;
public partial class SzotarService
{
    /// <summary>
    /// Returns the protective equipment row that matches both the id and the job-role key, with the
    /// name of its type attached. The inner join drops rows whose FI_VED_FELSZ_TIP has no
    /// FE_VEDOFELSZ_TIPUS match, so such a row yields null just like a missing id.
    /// </summary>
    public SzotarModel.VedofelszRec GetVedofelszByFi_munkakor(decimal Id_vedfelsz, decimal Fi_munkakor)
    {
        try
        {
            // The filter, join and projection form one query that runs only at FirstOrDefault, so
            // only the first matching row is turned into a VedofelszRec.
            return Db.FE_VEDOFELSZERELES
                .Where(w => w.ID_VEDOFELSZ == Id_vedfelsz && w.FI_MUNKAKOR == Fi_munkakor)
                .Join(Db.FE_VEDOFELSZ_TIPUS,
                    f => f.FI_VED_FELSZ_TIP,
                    t => t.ID_VED_FELSZ_TIP,
                    (f, t) => new { f, NEV = t.NEV }
                )
                .Select(ft => new SzotarModel.VedofelszRec
                (
                    Id_vedofelsz: ft.f.ID_VEDOFELSZ,
                    Fi_ved_felsz_tip: ft.f.FI_VED_FELSZ_TIP,
                    Fi_uzem: ft.f.FI_UZEM,
                    Fi_munkakor: ft.f.FI_MUNKAKOR,
                    Kotelezo: ft.f.KOTELEZO,
                    Idoszak_e: ft.f.idoszak_e,
                    Idoszak_v: ft.f.idoszak_v,
                    VedofelszNev: ft.NEV
                ))
                .FirstOrDefault();
        }
        catch (DbUpdateException ex)
        {
            // Both handlers log the same way and return null, so a caller cannot tell a failed
            // query from no match. The inner exception message is preferred because EF Core wraps
            // the provider's error inside DbUpdateException.
            As.LogTableInsert("GetVedofelszByFi_munkakor", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return null;
        }
        catch (Exception ex)
        {
            As.LogTableInsert("GetVedofelszByFi_munkakor", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return null;
        }
    }
    /// <summary>
    /// Upserts a measurement row. Unlike the later save methods, it has a single catch for every
    /// exception type.
    /// </summary>
    public string SaveMunkakorMeres(MeresRec e)
    {
        // Find runs before the branch for any id, including zero or negative ones, and its result
        // is used only in the update branch. The ! operator only suppresses the nullable warning.
        FE_MERES dmnk_meres = Db.FE_MERES.Find(e.Id_meres)!;
        // Ha igen, akkor elvileg módosítunk, ha nem, akkor beszúrunk.
        if (e.Id_meres > 0)
        {
            dmnk_meres.ID_MERES = e.Id_meres;
            dmnk_meres.FI_UZEM = e.Fi_uzem;
            dmnk_meres.FI_MUNKAKOR = e.Fi_munkakor;
            dmnk_meres.NEV = e.Nev;
            dmnk_meres.ERTEK_NUM = e.Ertek_num;
            dmnk_meres.ERTEK_SZOV = e.Ertek_szov;
            dmnk_meres.ME = e.Me;
            dmnk_meres.SCAN = e.Scan;
            dmnk_meres.DATUM = e.Datum;
            dmnk_meres.FAJL = e.Fajl;
            dmnk_meres.FAJL_PATH = e.Fajl_path;
            // Update marks every property of the tracked entity as modified, so all columns are
            // written on save, not just the changed ones.
            Db.FE_MERES.Update(dmnk_meres);
        }
        else
        {
            FE_MERES fe_meres = new FE_MERES();
            // The key is taken from As.GetIdOszto for this table and column before Add, so the row
            // already carries its id when SaveChanges inserts it.
            fe_meres.ID_MERES = (decimal)As.GetIdOszto("FE_MERES", "ID_MERES");
            fe_meres.FI_UZEM = e.Fi_uzem;
            fe_meres.FI_MUNKAKOR = e.Fi_munkakor;
            fe_meres.NEV = e.Nev;
            fe_meres.ERTEK_NUM = e.Ertek_num;
            fe_meres.ERTEK_SZOV = e.Ertek_szov;
            fe_meres.ME = e.Me;
            fe_meres.SCAN = e.Scan;
            fe_meres.DATUM = e.Datum;
            fe_meres.FAJL = e.Fajl;
            fe_meres.FAJL_PATH = e.Fajl_path;
            Db.FE_MERES.Add(fe_meres);
        }
        // Only SaveChanges sits inside the try. An exception from Find or from the field copies
        // above reaches the caller instead of producing a message.
        try
        {
            // The pending update or insert is written here. On failure EF Core leaves it in the
            // change tracker, because changes are accepted only after a successful save.
            Db.SaveChanges();
            return "";
        }
        catch (Exception ex)
        {
            As.LogTableInsert("SaveMunkakorMeres", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            // Any non-empty return means the save did not go through.
            return As.Cc("Nem sikerült a mentés.");
        }
    }
    /// <summary>
    /// Upserts a protective equipment assignment. The update branch does not copy the key, since
    /// Find already returned the entity with that key.
    /// </summary>
    public string SaveVedofelsz(VedofelszRec e)
    {
        FE_VEDOFELSZERELES vedfelszerel = Db.FE_VEDOFELSZERELES.Find(e.Id_vedofelsz)!;
        // Ha igen, akkor elvileg módosítunk, ha nem, akkor beszúrunk.
        if (e.Id_vedofelsz > 0)
        {
            vedfelszerel.FI_VED_FELSZ_TIP = e.Fi_ved_felsz_tip;
            vedfelszerel.FI_UZEM = e.Fi_uzem;
            vedfelszerel.FI_MUNKAKOR = e.Fi_munkakor;
            vedfelszerel.KOTELEZO = e.Kotelezo;
            vedfelszerel.idoszak_e = e.Idoszak_e;
            vedfelszerel.idoszak_v = e.Idoszak_v;
            Db.FE_VEDOFELSZERELES.Update(vedfelszerel);
        }
        else
        {
            FE_VEDOFELSZERELES fe_vedfelsz = new FE_VEDOFELSZERELES();
            fe_vedfelsz.ID_VEDOFELSZ = (decimal)As.GetIdOszto("FE_VEDOFELSZERELES", "ID_VEDOFELSZ");
            fe_vedfelsz.FI_VED_FELSZ_TIP = e.Fi_ved_felsz_tip;
            fe_vedfelsz.FI_UZEM = e.Fi_uzem;
            fe_vedfelsz.FI_MUNKAKOR = e.Fi_munkakor;
            fe_vedfelsz.KOTELEZO = e.Kotelezo;
            fe_vedfelsz.idoszak_e = e.Idoszak_e;
            fe_vedfelsz.idoszak_v = e.Idoszak_v;
            Db.FE_VEDOFELSZERELES.Add(fe_vedfelsz);
        }
        // DbUpdateException and any other exception are handled the same way: logged, then the
        // As.Cc failure message is returned.
        try
        {
            Db.SaveChanges();
            return "";
        }
        catch (DbUpdateException ex)
        {
            As.LogTableInsert("SaveVedofelsz", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return As.Cc("Nem sikerült a mentés.");
        }
        catch (Exception ex)
        {
            As.LogTableInsert("SaveVedofelsz", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return As.Cc("Nem sikerült a mentés.");
        }
    }

    /// <summary>
    /// Upserts an exposure row, which links a worker and a subtype besides the plant and job role.
    /// Record names differ from column names (Fi_exp_tip to FI_EXP_TIPUS, Fi_munkavall to
    /// FI_MUNKAVALLALO), so a new field must be mapped by hand in both branches.
    /// </summary>
    public string SaveExpozicio(ExpozicioRec e)
    {
        FE_EXPOZICIO fe_expozicio = Db.FE_EXPOZICIO.Find(e.Id_expozicio)!;
        // Ha igen, akkor elvileg módosítunk, ha nem, akkor beszúrunk.
        if (e.Id_expozicio > 0)
        {
            fe_expozicio.FI_EXP_TIPUS = e.Fi_exp_tip;
            fe_expozicio.FI_UZEM = e.Fi_uzem;
            fe_expozicio.FI_MUNKAKOR = e.Fi_munkakor;
            fe_expozicio.PROTOKOLL = e.Protokoll;
            fe_expozicio.FI_MUNKAVALLALO = e.Fi_munkavall;
            fe_expozicio.IDOSZAK_E = e.Idoszak_e;
            fe_expozicio.IDOSZAK_V = e.Idoszak_v;
            fe_expozicio.FI_EXPOZICIO_ALTIPUS = e.Fi_exp_altip;
            Db.FE_EXPOZICIO.Update(fe_expozicio);
        }
        else
        {
            FE_EXPOZICIO fe_expozicionew = new FE_EXPOZICIO();
            fe_expozicionew.ID_EXPOZICIO = (decimal)As.GetIdOszto("FE_EXPOZICIO", "ID_EXPOZICIO");
            fe_expozicionew.FI_EXP_TIPUS = e.Fi_exp_tip;
            fe_expozicionew.FI_UZEM = e.Fi_uzem;
            fe_expozicionew.FI_MUNKAKOR = e.Fi_munkakor;
            fe_expozicionew.PROTOKOLL = e.Protokoll;
            fe_expozicionew.FI_MUNKAVALLALO = e.Fi_munkavall;
            fe_expozicionew.IDOSZAK_E = e.Idoszak_e;
            fe_expozicionew.IDOSZAK_V = e.Idoszak_v;
            fe_expozicionew.FI_EXPOZICIO_ALTIPUS = e.Fi_exp_altip;
            Db.FE_EXPOZICIO.Add(fe_expozicionew);
        }
        try
        {
            Db.SaveChanges();
            return "";
        }
        catch (DbUpdateException ex)
        {
            As.LogTableInsert("SaveExpozicio", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return As.Cc("Nem sikerült a mentés.");
        }
        catch (Exception ex)
        {
            As.LogTableInsert("SaveExpozicio", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return As.Cc("Nem sikerült a mentés.");
        }
    }

    /// <summary>
    /// Returns as text the PROTOKOLL of the first job-role row for the given employer and plant. No
    /// ordering is applied, so when several rows match, the database decides which one comes first.
    /// Any exception from the query or the ToString call is logged, and an empty string is
    /// returned.
    /// </summary>
    public string GetMkkorLeiras(decimal Id_munkaado, decimal Fi_uzem)
    {
        try
        {
            return Db.FE_MUNKAKOR
                .Where(w => w.FI_MUNKAADO == Id_munkaado && w.FI_UZEM == Fi_uzem)
                .Select(t => t.PROTOKOLL)
                .FirstOrDefault().ToString()
                ;
        }
        catch (DbUpdateException ex)
        {
            As.LogTableInsert("GetMkkorLeiras", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return "";
        }
        catch (Exception ex)
        {
            As.LogTableInsert("GetMkkorLeiras", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return "";
        }
    }

    /// <summary>
    /// Upserts a plant visit, which carries only the plant, date and text.
    /// </summary>
    public string SaveUzemBejar(UzemBejarRec e)
    {
        FE_UZEM_BEJARAS FE_uzem_bejaras = Db.FE_UZEM_BEJARAS.Find(e.Id_bejaras)!;
        // Ha igen, akkor elvileg módosítunk, ha nem, akkor beszúrunk.
        if (e.Id_bejaras > 0)
        {
            FE_uzem_bejaras.FI_UZEM = e.Fi_uzem;
            FE_uzem_bejaras.DATUM = e.Datum;
            FE_uzem_bejaras.SZOVEG = e.Szoveg;
            Db.FE_UZEM_BEJARAS.Update(FE_uzem_bejaras);
        }
        else
        {
            // Unlike the other inserts in this class, no id is requested from As.GetIdOszto before
            // Add.
            FE_UZEM_BEJARAS FE_uzembejar_new = new FE_UZEM_BEJARAS();
            FE_uzembejar_new.FI_UZEM = e.Fi_uzem;
            FE_uzembejar_new.DATUM = e.Datum;
            FE_uzembejar_new.SZOVEG = e.Szoveg;
            Db.FE_UZEM_BEJARAS.Add(FE_uzembejar_new);
        }
        try
        {
            Db.SaveChanges();
            return "";
        }
        catch (DbUpdateException ex)
        {
            As.LogTableInsert("SaveUzemBejar", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return As.Cc("Nem sikerült a mentés.");
        }
        catch (Exception ex)
        {
            As.LogTableInsert("SaveUzemBejar", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return As.Cc("Nem sikerült a mentés.");
        }
    }

    /// <summary>
    /// Upserts a plant. ervenyes_e and ervenyes_v are copied exactly as they come in the record.
    /// </summary>
    public string SaveUzem(TelepUzemRec e)
    {
        FE_UZEM FE_uzem = Db.FE_UZEM.Find(e.Id_uzem)!;
        // Ha igen, akkor elvileg módosítunk, ha nem, akkor beszúrunk.
        if (e.Id_uzem > 0)
        {
            FE_uzem.ID_UZEM = e.Id_uzem;
            FE_uzem.FI_TELEPHELY = e.Fi_telephely;
            FE_uzem.FI_KOD = e.Fi_kod;
            FE_uzem.ervenyes_e = e.Ervenyes_e;
            FE_uzem.ervenyes_v = e.Ervenyes_v;
            FE_uzem.NEV = e.Nev;
            Db.FE_UZEM.Update(FE_uzem);
        }
        else
        {
            // The new plant gets its key from As.GetIdOszto, as in the other inserts here.
            FE_UZEM fe_uzem_new = new FE_UZEM();
            fe_uzem_new.ID_UZEM = (decimal)As.GetIdOszto("FE_UZEM", "ID_UZEM");
            fe_uzem_new.FI_TELEPHELY = e.Fi_telephely;
            fe_uzem_new.FI_KOD = e.Fi_kod;
            fe_uzem_new.ervenyes_e = e.Ervenyes_e;
            fe_uzem_new.ervenyes_v = e.Ervenyes_v;
            fe_uzem_new.NEV = e.Nev;
            Db.FE_UZEM.Add(fe_uzem_new);
        }
        try
        {
            Db.SaveChanges();
            return "";
        }
        catch (DbUpdateException ex)
        {
            As.LogTableInsert("SaveUzem", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return As.Cc("Nem sikerült a mentés.");
        }
        catch (Exception ex)
        {
            As.LogTableInsert("SaveUzem", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return As.Cc("Nem sikerült a mentés.");
        }
    }

    /// <summary>
    /// Upserts an employer with contact, contract period, address, tax number and sector fields.
    /// Both branches set the same list of fields, so a field added to the record must be copied in
    /// each of them.
    /// </summary>
    public string SaveMunkaado(MunkaadoCreateRec e)
    {
        FE_MUNKAADO Fe_munkaado = Db.FE_MUNKAADO.Find(e.Id_munkaado)!;
        // Ha igen, akkor elvileg módosítunk, ha nem, akkor beszúrunk.
        if (e.Id_munkaado > 0)
        {
            Fe_munkaado.ID_MUNKAADO = e.Id_munkaado;
            Fe_munkaado.MUNKAADO_NEVE = e.Nev;
            Fe_munkaado.kAPCSOLATTARTO = e.Kapcstarto;
            Fe_munkaado.TELEFON1 = e.Tel1;
            Fe_munkaado.TELEFON2 = e.Tel2;
            Fe_munkaado.EMAIL1 = e.Email1;
            Fe_munkaado.EMAIL2 = e.Email2;
            Fe_munkaado.FI_KOD = e.Fi_kod;
            Fe_munkaado.szerzodes_e = e.SzerzEleje;
            Fe_munkaado.szerzodes_v = e.SzerzVege;
            Fe_munkaado.IRSZ = e.Irsz;
            Fe_munkaado.VAROS = e.Varos;
            Fe_munkaado.CIM = e.Cim;
            Fe_munkaado.ADOSZAM = e.Adoszam;
            Fe_munkaado.archiv = e.Archiv;
            Fe_munkaado.fe_azonosito = e.Fe_azonosito;
            Fe_munkaado.KAP_TEL = e.Kap_tel;
            Fe_munkaado.KAP_EMAIL = e.Kap_email;
            Fe_munkaado.KAP_BEOSZT = e.Kap_beoszt;
            Fe_munkaado.FI_AGAZAT = e.Fi_agazat;
            Fe_munkaado.ADOSZAM = e.Adoszam;
            Db.FE_MUNKAADO.Update(Fe_munkaado);
        }
        else
        {
            // The key comes from As.GetIdOszto. All other values are taken from the record as they
            // are.
            FE_MUNKAADO fe_munkaado = new FE_MUNKAADO();
            fe_munkaado.ID_MUNKAADO = (decimal)As.GetIdOszto("FE_MUNKAADO", "ID_MUNKAADO");
            fe_munkaado.MUNKAADO_NEVE = e.Nev;
            fe_munkaado.kAPCSOLATTARTO = e.Kapcstarto;
            fe_munkaado.TELEFON1 = e.Tel1;
            fe_munkaado.TELEFON2 = e.Tel2;
            fe_munkaado.EMAIL1 = e.Email1;
            fe_munkaado.EMAIL2 = e.Email2;
            fe_munkaado.FI_KOD = e.Fi_kod;
            fe_munkaado.szerzodes_e = e.SzerzEleje;
            fe_munkaado.szerzodes_v = e.SzerzVege;
            fe_munkaado.IRSZ = e.Irsz;
            fe_munkaado.VAROS = e.Varos;
            fe_munkaado.CIM = e.Cim;
            fe_munkaado.ADOSZAM = e.Adoszam;
            fe_munkaado.archiv = e.Archiv;
            fe_munkaado.fe_azonosito = e.Fe_azonosito;
            fe_munkaado.KAP_TEL = e.Kap_tel;
            fe_munkaado.KAP_EMAIL = e.Kap_email;
            fe_munkaado.KAP_BEOSZT = e.Kap_beoszt;
            fe_munkaado.FI_AGAZAT = e.Fi_agazat;
            fe_munkaado.ADOSZAM = e.Adoszam;
            Db.FE_MUNKAADO.Add(fe_munkaado);
        }
        try
        {
            Db.SaveChanges();
            return "";
        }
        catch (DbUpdateException ex)
        {
            As.LogTableInsert("SaveMunkaado", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return As.Cc("Nem sikerült a mentés.");
        }
        catch (Exception ex)
        {
            As.LogTableInsert("SaveMunkaado", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return As.Cc("Nem sikerült a mentés.");
        }
    }

    /// <summary>
    /// Upserts a job role. FI_MUNKAADO and FI_UZEM are the same keys that GetMkkorLeiras filters
    /// on, so changing them moves the role to another employer or plant for that lookup.
    /// </summary>
    public string SaveMunkakor(TelepMunkakorRec e)
    {
        FE_MUNKAKOR fe_munkakor = Db.FE_MUNKAKOR.Find(e.Id_munkakor)!;
        // Ha igen, akkor elvileg módosítunk, ha nem, akkor beszúrunk.
        if (e.Id_munkakor > 0)
        {
            fe_munkakor.ID_MUNKAKOR = e.Id_munkakor;
            fe_munkakor.FI_FEOR = e.Fi_feor;
            fe_munkakor.FI_MUNKAADO = e.Fi_munkaado;
            fe_munkakor.FI_UZEM = e.Fi_uzem;
            fe_munkakor.NEV = e.Nev;
            fe_munkakor.ERVENYES_E = e.Ervenyes_e;
            fe_munkakor.ERVENYES_V = e.Ervenyes_v;
            fe_munkakor.FEU_OSZTALY = e.Feu_oszt;
            fe_munkakor.TEAOR = e.Teaor;
            fe_munkakor.ALKALMASSAG = e.Alkamassag;
            Db.FE_MUNKAKOR.Update(fe_munkakor);
        }
        else
        {
            // Builds a fresh job role with a key from As.GetIdOszto. The record's Alkamassag
            // property feeds the ALKALMASSAG column.
            FE_MUNKAKOR fe_munkakornew = new FE_MUNKAKOR();
            fe_munkakornew.ID_MUNKAKOR = (decimal)As.GetIdOszto("FE_MUNKAKOR", "ID_MUNKAKOR");
            fe_munkakornew.FI_FEOR = e.Fi_feor;
            fe_munkakornew.FI_MUNKAADO = e.Fi_munkaado;
            fe_munkakornew.FI_UZEM = e.Fi_uzem;
            fe_munkakornew.NEV = e.Nev;
            fe_munkakornew.ERVENYES_E = e.Ervenyes_e;
            fe_munkakornew.ERVENYES_V = e.Ervenyes_v;
            fe_munkakornew.FEU_OSZTALY = e.Feu_oszt;
            fe_munkakornew.TEAOR = e.Teaor;
            fe_munkakornew.ALKALMASSAG = e.Alkamassag;
            Db.FE_MUNKAKOR.Add(fe_munkakornew);
        }
        try
        {
            // As in every save here, one SaveChanges call commits the single pending change.
            Db.SaveChanges();
            return "";
        }
        catch (DbUpdateException ex)
        {
            As.LogTableInsert("SaveMunkakor", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return As.Cc("Nem sikerült a mentés.");
        }
        catch (Exception ex)
        {
            As.LogTableInsert("SaveMunkakor", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            return As.Cc("Nem sikerült a mentés.");
        }
    }
}
