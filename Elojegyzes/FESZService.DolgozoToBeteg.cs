/*
 * Copies an employee record into a patient record, then links the employee to that patient and
 * stores a note for it. The patient is reused when the employee already points to one that exists;
 * otherwise a new one is created. Each stage calls SaveChanges on its own, so a later failure
 * leaves earlier saves in place. On success it returns the patient id. It returns -1 when the link
 * or note write fails inside its own handler, and zero when the patient save or another step
 * fails, logging the error and setting As.AltMessage.
 */
using System;
using Elojegyzes.Data;
using System.Linq;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes;

public partial class FESZService
{
    public decimal SaveDolgozoToBeteg(FE_MUNKAVALLALO dolgozo, string hmegj, decimal id_kezelo, int id_egyseg)
    {
        decimal id_beteg;
        DateTime datum;
        BETEG beteg = new ();
        if (dolgozo.FI_BETEG != null)
        {
            // Find gives null when no row has that key; the new empty entity is then kept and
            // added below.
            beteg = Db.BETEG.Find(dolgozo.FI_BETEG) ?? beteg;
        }
        beteg.TAJ = dolgozo.TAJ;
        beteg.BETEGNEV = dolgozo.NEV!;
        beteg.SZUL_HELY = dolgozo.SZULHELY;
        beteg.ANYJANEV = dolgozo.ANYJANEVE;
        beteg.LEANYNEV = dolgozo.SZULNEV;
        beteg.BETEGNEME = dolgozo.NEME;
        beteg.TELEFON1 = dolgozo.TELEFON1;
        beteg.TELEFON2 = dolgozo.EMAIL1;
        beteg.VAROS = dolgozo.ALVAROS;
        beteg.CIM = dolgozo.ALCIM;
        beteg.FI_IRSZ = dolgozo.FI_IRSZ_ALL;
        // Formatting to a date-only string and parsing back stores midnight of the birth day, e.g.
        // 1980-05-17 14:30 becomes 1980-05-17 00:00. The cast throws when SZULDAT is null, before
        // any try block.
        datum = DateTime.Parse(((DateTime)dolgozo.SZULDAT!).ToString("yyyy.MM.dd"));
        beteg.SZULDAT = datum;
        beteg.FI_CSALALL = dolgozo.FI_CSALALL;
        beteg.AZ_KOD = dolgozo.AZ_KOD;
        beteg.FI_ORSZAG = dolgozo.FI_ORSZAG;
        beteg.MODDATUM = DateTime.Now;
        beteg.FI_FELVIVO = id_kezelo;
        beteg.FI_KEZELO = id_kezelo;
        // Defaults apply only when unset, so an existing patient keeps its archive and passive
        // flags.
        if (beteg.ARCHIV == null)
        {
            beteg.ARCHIV = "N";
        }
        if (beteg.PASSZIV == null)
        {
            beteg.PASSZIV = "N";
        }
        // Adds the entity when no patient id is linked, or when it is the untracked new object
        // because Find failed. An entity returned by Find is tracked, so it is updated in place
        // instead.
        if(dolgozo.FI_BETEG == default(decimal) || dolgozo.FI_BETEG == null || Db.Entry(beteg).State == EntityState.Detached)
        {
            Db.BETEG.Add(beteg);
        }

        try
        {
            As.DbLog("VETEG|" + dolgozo.FI_BETEG, "save", Newtonsoft.Json.JsonConvert.SerializeObject(beteg), "SaveDolgozoToBeteg");
            Db.SaveChanges();
            // Read after SaveChanges, once the row has been written.
            id_beteg = beteg.ID_BETEG;
            try
            {
                // Loads the employee from the context instead of using the passed object, which
                // may not be tracked.
                var currentMunkavallalo = Db.FE_MUNKAVALLALO.FirstOrDefault(x => x.ID_MUNKAVALLALO == dolgozo.ID_MUNKAVALLALO);
                if (currentMunkavallalo != null)
                {
                    currentMunkavallalo.FI_BETEG = id_beteg;
                    As.DbLog("FE_MUNKAVALLALO|" + dolgozo.ID_MUNKAVALLALO, "save", Newtonsoft.Json.JsonConvert.SerializeObject(currentMunkavallalo), "SaveDolgozoToBeteg-fi_beteg-save");
                    Db.SaveChanges();
                }
            }
            catch (Exception exc)
            {
                As.LogTableInsert("SaveDolgozoToBeteg", "save", exc.InnerException?.Message ?? exc.Message, As.GetKezelo());
                As.AltMessage = Cc("Nem sikerült a dolgozó mentése!");
                return -1;
            }

            // The caller's object also gets the new link.
            dolgozo.FI_BETEG = id_beteg;
            Tarolo.PopupMessage = Cc("Siker");
            // SingleOrDefault throws if a patient has several notes; the outer handler catches
            // that and the method returns zero.
            if (Db.BETEG_MEGJEGYZES.Where(m => m.IF_BETEG == id_beteg).Select(m => new GetNumberRec(m.IF_BETEG)).SingleOrDefault() != null)
            {
                // Upsert változat
                try
                {
                    var megj = Db.BETEG_MEGJEGYZES.FirstOrDefault(x => x.IF_BETEG == id_beteg);
                    if (megj != null)
                    {
                        megj.HMEGJ = hmegj;
                        As.DbLog("BETEG_MEGJEGYZES|" + dolgozo.ID_MUNKAVALLALO, "save", Newtonsoft.Json.JsonConvert.SerializeObject(megj), "SaveDolgozoToBeteg-megjegyzés-update");
                        Db.SaveChanges();
                    }
                }
                catch (Exception exc)
                {
                    As.LogTableInsert("SaveDolgozoToBeteg", "save", exc.InnerException?.Message ?? exc.Message, As.GetKezelo());
                    As.AltMessage = Cc("Nem sikerült a dolgozó mentése!");
                    return -1;
                }
            }
            else
            {
                // Insert változat
                try
                {
                    BETEG_MEGJEGYZES miss = new()
                    {
                        IF_BETEG = id_beteg,
                        HMEGJ = hmegj,
                    };
                    Db.BETEG_MEGJEGYZES.Add(miss);
                    As.DbLog("BETEG_MEGJEGYZES|" + dolgozo.ID_MUNKAVALLALO, "save", Newtonsoft.Json.JsonConvert.SerializeObject(miss), "SaveDolgozoToBeteg-megjegyzés-insert");
                    Db.SaveChanges();
                }
                catch (Exception exc)
                {
                    As.LogTableInsert("SaveDolgozoToBeteg", "save", exc.InnerException?.Message ?? exc.Message, As.GetKezelo());
                    As.AltMessage = Cc("Nem sikerült a dolgozó mentése!");
                    return -1;
                }
            }
            return id_beteg;
        }
        catch (Exception exc)
        {
            As.LogTableInsert("SaveDolgozoToBeteg", "save", exc.InnerException?.Message ?? exc.Message, As.GetKezelo());
            As.AltMessage = Cc("Nem sikerült a dolgozó mentése!");
        }
        // Reached only through the outer handler.
        return decimal.Zero;
    }
}
