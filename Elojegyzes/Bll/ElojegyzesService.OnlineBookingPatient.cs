/*
 * Books an online appointment for a patient and returns either an error message or a confirmation.
 * It reads the chosen slot's start time, checks that the whole requested span is still free, and
 * loads the operator whose login code is "WEBES". It then creates or updates the patient record
 * and saves it. Next it hands the booking to SetBetegElo and builds an HTML confirmation. It
 * queues that confirmation as an email row and returns it prefixed with "**".
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using static Elojegyzes.Models.Model;
using Microsoft.EntityFrameworkCore;
using System;
using System.Data;
using System.Linq;
using System.Net;
using System.Security.Claims;

namespace Elojegyzes.Bll
{
    public partial class ElojegyzesService
    {
        #region elojegyzes

        public string BetegFromNetSave(BetegTempElojegyzesSave EloSave, decimal betegId)
        {
            // Fallback start time: if the lookup below throws a DbUpdateException, the error is
            // logged and kezd keeps the current time.
            DateTime kezd = DateTime.Now;
            try
            {
                kezd = Db.Rendelesi_Nap.Where(r => r.Id == EloSave.idrendido).Select(r => r.Kezd).FirstOrDefault();
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("BetegFromNetSave", "rendelesi_nap lekérése", ex.InnerException == null ? ex.Message : ex.InnerException.Message, 0);
            }



            // Each free slot row covers 5 minutes, so a 30-minute booking needs exactly 30 / 5 = 6
            // free rows in this unit starting within [kezd, kezd+30).
            if (Db.Rendelesi_Nap.Where(r => r.Kezd >= kezd && r.Kezd < kezd.AddMinutes((double)EloSave.perc) && r.EgysegId == EloSave.idegyseg && r.Szabad == 1).Select(r => r.Id).Count() != EloSave.perc / 5)
            {
                return As.N("Sajnos a kiválasztott időpont már foglalt! Kérjük, válasszon másikat!");
            }

            // Stays 0 if no "WEBES" operator exists or the lookup fails; the value is stamped on
            // the patient and passed to logging and SetBetegElo.
            decimal kezeloId = 0;
            try
            {
                kezeloId = Db.KEZELO.Where(kez => kez.BELEPOKOD == "WEBES").Select(kez => kez.ID_KEZELO).FirstOrDefault();
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("BetegFromNetSave", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezeloId);
            }


            BETEG beteg = new BETEG();
            // A non-zero betegId means an existing patient, whose tracked entity is updated in
            // place instead of inserted.
            if (betegId != 0)
            {
                beteg = Db.BETEG.Find(betegId);
            }

            beteg.BETEGNEV = EloSave.Betegnev;
            beteg.LEANYNEV = EloSave.Betegnev;
            beteg.ANYJANEV = EloSave.Anyjanev;
            // A missing birth date is stored as 1900-01-01.
            if (EloSave.Szuldat != null)
                beteg.SZULDAT = (DateTime)EloSave.Szuldat;
            else
                beteg.SZULDAT = new DateTime(1900, 1, 1);
            // Only new patients get an identifier from SajatAzon and the temporary flag "I";
            // existing ones keep theirs.
            if (betegId == 0)
            {
                beteg.TAJ = SajatAzon();
                beteg.TEMP_BETEG = "I";
            }
            beteg.TELEFON1 = EloSave.Tel;
            // The email address is stored in the second phone field.
            beteg.TELEFON2 = EloSave.Email;
            beteg.BETEGNEME = EloSave.Neme;
            beteg.FI_KEZELO = kezeloId;
            beteg.FI_FELVIVO = kezeloId;
            beteg.ARCHIV = "N";
            beteg.PASSZIV = "N";
            beteg.MEGHALT = "N";
            if (betegId == 0)
            {
                beteg.MODDATUM = DateTime.Now;
            }
            // The three consent booleans map to the "I"/"N" flags the table uses.
            if (EloSave.hirlev)
                beteg.HIRLEVEL = "I";
            else
                beteg.HIRLEVEL = "N";
            if (EloSave.adat)
                beteg.GPD = "I";
            else
                beteg.GPD = "N";
            if (EloSave.hozza)
                beteg.EU_ADAT_HOZZAFERES = "I";
            else
                beteg.EU_ADAT_HOZZAFERES = "N";

            // Only new patients are added; an entity loaded with Find is already tracked, so
            // SaveChanges writes its changes.
            if (betegId == 0)
                Db.BETEG.Add(beteg);
            try
            {
                Db.SaveChanges();
                // After SaveChanges the generated key is available on the entity, so a new
                // patient's id is known here.
                betegId = beteg.ID_BETEG;
                NaptarLapozgatRec rec = new NaptarLapozgatRec((int)EloSave.idegyseg.Value, (int)betegId, kezd.ToString("yyyy.MM.dd HH:mm"), kezd.AddMinutes((double)EloSave.perc).ToString("yyyy.MM.dd HH:mm"), (int)EloSave.idvizsg.Value, "E", EloSave.perc, (int)EloSave.idrendido.Value, EloSave.perc, "E", "", "", "", "");

                string s = SetBetegElo((int)EloSave.idrendido.Value, (int)EloSave.idvizsg.Value, EloSave.perc, (decimal)EloSave.idegyseg, betegId, rec, kezeloId);
                // A non-empty result is an error message returned to the caller as is; the patient
                // record has already been saved by then.
                if (s != "")
                {
                    return s;
                }
                string vizsgalat = Db.ELVEGEZHETO_VIZSGALAT_TIPUSOK.Where(v => v.ID_V_TIPUS == EloSave.idvizsg).Select(v => v.MEGNEV).FirstOrDefault();
                // Only the patient's name is HTML-encoded; the place and examination names come
                // from the database.
                string uzenet = "Kedves <b>" + WebUtility.HtmlEncode(EloSave.Betegnev) +
                    "!</b><br>Foglalása rögzítésre került.<br>Időpont: <b>" + kezd.ToString("yyyy.MM.dd HH:mm") +
                    "</b><br>Helyszín: <b>" + Db.EGYSEG.Where(e => e.ID_EGYSEG == EloSave.idegyseg).Select(e => e.EGYSEGNEV).FirstOrDefault() +
                    "</b><br>Vizsgálat: <b>" + vizsgalat + "</b>";
                Email e = new Email
                {
                    EmailCim = EloSave.Email,
                    Ceg = "Minta Klinika",
                    FromEmail = "",
                    Subject = "Emlékeztető!",
                    Body = uzenet,
                    AlapEmail = "",
                    AlapName = "",
                    DevelopEmail = "",
                    DevelopName = "",
                    SendDatum = DateTime.Now,
                    Kuldes = "I",

                };
                // A failure while storing or sending the email is logged and does not cancel the
                // booking.
                try
                {
                    Db.Email.Add(e);
                    Db.SaveChanges();
                    em.MailSendForId((decimal)e.Id);
                }
                catch (Exception ex)
                {
                    As.LogTableInsert("BetegFromNetSave", "Email insert", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezeloId);
                }
                // The "**" prefix separates this confirmation from error messages returned on
                // other paths.
                return "**" + uzenet;

            }
            catch (Exception ex)
            {
                // Any exception from saving or booking is logged and ends in a generic failure
                // message passed through As.N.
                As.LogTableInsert("SetBetegMegerkezett", "update/insert beteg megérkezett", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezeloId);
                return As.N("Nem sikerült a mentés!");
            }
        }

        #endregion


    }
}
