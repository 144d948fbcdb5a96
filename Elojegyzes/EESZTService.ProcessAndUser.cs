/*
 * Queues requests for the EESZT service as rows in EESZT_KOMMUNIKACIO and, when asked, waits for a
 * result that is written back into the same row. EesztProcess picks the communication type through
 * EesztKommTipus and checks the operator's EESZT login unless the type is X509. It inserts the
 * request row and then polls HIBA_LEIRAS once a second. EesztKommTipus takes a default from the
 * module name, lets an active row in EESZT_KOMM_TIPUS override it, and records the default when no
 * row exists. The other methods read or check the operator's EESZT user and login time, store a
 * login request, queue a KAT event deletion, and mask passwords before rows are logged.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Threading;
using static Elojegyzes.Models.UserModel;

namespace Elojegyzes
{
    public partial class EESZTService
    {

        /// <summary>
        /// Returns an empty string when the request finished or when Close is set. Returns the
        /// row's VALASZ text when HIBA_LEIRAS reports an error. Otherwise returns a message from
        /// fe.Cc. The shared Is_user field is set here and decides whether a row is written.
        /// </summary>
        public string EesztProcess(EesztProcessRec ep, decimal egyseg, decimal kezelo)
        {
            decimal il_id = 0;
            int i = 0;
            KezeloFullRec kez = us.GetKezelo(kezelo);
            string komm_tipus = EesztKommTipus(ep.Modul,ep.Fuggveny, kezelo);
            // The X509 type needs no operator user name or password. Every other type needs both
            // the stored EESZT user and a recent login.
            if(komm_tipus == "X509")
            {
                Is_user = "X509";
            }
            else
            {
                Is_user = kez.EESZT_USER;
                if (Is_user == null || Is_user == "")
                {
                    return  fe.Cc("Nem sikerult az EESZT_USER értékének lekérése.");
                }
                if (kez.VALID_TIME == null)
                {
                    return fe.Cc("Nincs belépve az EESZT-be!");
                }
                // A login counts as valid until 15 minutes after VALID_TIME. With VALID_TIME at
                // 10:00, a call at 10:14 passes, and a call at 10:16 fails because 10:00 is
                // earlier than 10:01.
                if ((DateTime)kez.VALID_TIME < DateTime.Now.AddMinutes(-15))
                {
                    return fe.Cc("Nincs belépve az EESZT-be!");
                }
                    
            }
            // Every path that gets here has set Is_user to "X509" or to a non-empty name. The
            // final message is therefore returned only when 30 polls pass without a final status.
            if(Is_user != "")
            {
                var p_l = fe.As.GetEgysparam(egyseg);
                // KOMM_ID is copied from the unit parameter "Y6".
                string kommid = fe.As.GetEgysparValue(p_l, "Y6");

                EESZT_KOMMUNIKACIO ek = new EESZT_KOMMUNIKACIO();
                // A null or zero history id leaves FI_HISTORY unset, and the same rule applies to
                // Il_vizsker below.
                if (ep.Il_history != null && ep.Il_history != 0)
                {
                    if (ep.Il_history != null)
                    {
                        ek.FI_HISTORY = (((decimal)ep.Il_history != 0)) ? ep.Il_history.Value : (decimal?)null;
                    }
                }
                if (ep.Il_vizsker != null && ep.Il_vizsker != 0)
                {
                    if (ep.Il_vizsker != null)
                    {
                        ek.FI_VIZSKER = (((decimal)ep.Il_vizsker != 0)) ? ep.Il_vizsker.Value : (decimal?)null;
                    }
                }
                // The cast throws if Il_kezelo is null.
                ek.FI_KEZELO = (decimal)ep.Il_kezelo;
                ek.EESZT_USER = Is_user;
                // The password is copied only for non-X509 requests.
                if(Is_user != "X509")  ek.EESZT_PASS = kez.EESZT_PASS;
                ek.EESZT_TOKEN = "";
                ek.MODUL = ep.Modul;
                ek.FUGGVENY = ep.Fuggveny;
                ek.KOMM_TIPUS = komm_tipus;
                ek.KERES = ep.ExtraParam;
                ek.KERES_DATUM = DateTime.Now;
                // HIBA_LEIRAS starts empty. The polling loop below waits until something other
                // than this method writes a status into it.
                ek.KULDENDO = "I";
                ek.HIBA_LEIRAS = "";
                ek.KOMM_ID = kommid;
                // DeletePrescription requests get no unit, and FI_VIZSKER is forced to 0,
                // overwriting any value set above.
                if (ep.Fuggveny != "DeletePrescription")
                {
                    ek.FI_EGYSEG = egyseg;
                }
                else
                {
                    ek.FI_VIZSKER = (decimal)0;
                }
                ek.FI_BETEG = ((ep.Il_beteg != null && ep.Il_beteg != 0) ? ep.Il_beteg.Value : (decimal?)null);
                db.EESZT_KOMMUNIKACIO.Add(ek);
                try
                {
                    // The row is logged with its password masked.
                    this.fe.As.DbLog("EESZT_KOMMUNIKACIO|" + kezelo.ToString(), "INSERT", SerializeWithoutPass(ek), "EesztProcess");
                    this.db.SaveChanges();
                    // The id is generated on insert. Polling needs it to find the same row again.
                    il_id = ek.ID_EESZT_KOMMUNIKACIO;
                }
                catch (DbUpdateException ex)
                {
                    fe.As.LogTableInsert("EesztProcess", "save nem_sikerult_a_komm_tipus_beszurasa", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                    return fe.Cc("nem_sikerult_a_komm_tipus_beszurasa");
                }
                catch (Exception ex)
                {
                    fe.As.LogTableInsert("EesztProcess", "save nem_sikerult_a_komm_tipus_beszurasa", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                    return fe.Cc("nem_sikerult_a_komm_tipus_beszurasa");
                }
                // When Close is false the calling thread is blocked for up to about 30 seconds:
                // one Sleep(1000) and one read per pass, for 30 passes.
                if(ep.Close == false)
                {
                    while(i < 30)
                    {
                        Thread.Sleep(1000);
                        i++;
                        string hiba_leiras = db.EESZT_KOMMUNIKACIO.Where(e => e.ID_EESZT_KOMMUNIKACIO == il_id).Select(e => e.HIBA_LEIRAS).First().Trim();
                        // Any non-empty status other than OK or WARN counts as an error, and the
                        // response text is returned to the caller.
                        if(hiba_leiras != null && hiba_leiras != "OK" && hiba_leiras != "WARN" && hiba_leiras != "")
                        {
                            string valasz = db.EESZT_KOMMUNIKACIO.Where(e => e.ID_EESZT_KOMMUNIKACIO == il_id).Select(e => e.VALASZ).First();
                            i = 100;
                            return valasz;
                        }
                        if(hiba_leiras == "OK" || hiba_leiras == "WARN")
                        {
                            i = 100;
                            return "";
                        }
                        // The Length check guards Substring(0, 3). A status beginning with "DOR"
                        // also ends the wait with an empty result.
                        if(hiba_leiras.Length > 2 && hiba_leiras.Substring(0,3) == "DOR")
                        {
                            i = 100;
                            return "";
                        }
                    }
                }
                else
                {
                    return "";
                }

            }
            return fe.Cc("Nem azonosítható a kérő!");
        }

        /// <summary>
        /// Module defaults: KAT gives X509, and EHR gives X509 only when fuggveny is empty. Every
        /// other module gives OTP. An active table row with a non-empty KOMM_TIPUS overrides the
        /// default. When no active row exists, a row with the default is inserted, so later calls
        /// read it back. For example, "EHR" with "" gives X509 unless the table says otherwise.
        /// </summary>
        public string EesztKommTipus(string modul, string fuggveny, decimal kezelo)
        {
            string komm_tipus;
                komm_tipus = "OTP";
            string komm_tipus_by_function = "";
            if(modul == "KAT")
            {
                komm_tipus = "X509";
            }
            else if(modul == "EHR")
            {
                komm_tipus = "OTP";
                if(fuggveny == "")
                {
                    komm_tipus = "X509";
                }
            }
            else if (modul == "REC")
            {
                komm_tipus = "OTP";
            }
            else if(modul == "BEU")
            {
                komm_tipus = "OTP";
            }

            komm_tipus_by_function = db.EESZT_KOMM_TIPUS.Where(e => e.AKTIV == "I" && e.MODUL==modul && e.FUGGVENY==fuggveny).Select(e => e.KOMM_TIPUS).FirstOrDefault();
            // ha nincs ilyen rekord, akkor beírom

            EESZT_KOMM_TIPUS et = new EESZT_KOMM_TIPUS();
            // An active row with an empty KOMM_TIPUS keeps the default and inserts nothing.
            if (komm_tipus_by_function != null)
            {
                if (komm_tipus_by_function != "")
                {
                    komm_tipus = komm_tipus_by_function;
                }
            }
            else
            {
                et.MODUL = modul;
                et.FUGGVENY = fuggveny;
                et.KOMM_TIPUS = komm_tipus;
                et.AKTIV = "I";
                db.EESZT_KOMM_TIPUS.Add(et);
                try
                {
                    this.fe.As.DbLog("EESZT_KOMM_TIPUS|" + kezelo.ToString(), "INSERT", JsonConvert.SerializeObject(et), "EesztKommTipus");
                    this.db.SaveChanges();
                }
                catch (DbUpdateException ex)
                {
                    fe.As.LogTableInsert("EesztKommTipus", "nem_sikerult_a_komm_tipus_beszurasa", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                    return fe.Cc("nem_sikerult_a_komm_tipus_beszurasa");
                }
                catch (Exception ex)
                {
                    fe.As.LogTableInsert("EesztKommTipus", "nem_sikerult_a_komm_tipus_beszurasa", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                    return fe.Cc("nem_sikerult_a_komm_tipus_beszurasa");
                }
            }
            return komm_tipus;
        }

        /// <summary>
        /// Returns the operator's EESZT user name. It returns an empty string when the operator is
        /// missing, when the name is not set, or when the query fails. The first two cases also set
        /// a popup message.
        /// </summary>
        public string GetEesztUser(decimal kezelo)
        {
            try
            {

                var eeszt_user = db.KEZELO
                        .Where(k => k.ID_KEZELO == kezelo)
                        .Select(k => new { k.EESZT_USER, k.BELEPOKOD, k.KEZELONEV })
                        .FirstOrDefault();
                if(eeszt_user == null)
                {
                    fe.As.SetPopmessage(fe.As.Cc("nincs_ilyen_kezelo"));
                    return "";
                }

                if (string.IsNullOrEmpty(eeszt_user.EESZT_USER))
                {
                    fe.As.SetPopmessage(fe.As.Cc("nincs_eeszt_felhasznalo_beallitva ") + eeszt_user.KEZELONEV + "-" + eeszt_user.BELEPOKOD);
                    return "";
                }
                // Ha a mező nem üres, akkor visszaadhatjuk a felhasználónevet
                return eeszt_user.EESZT_USER;

            }
            catch (DbUpdateException ex)
            {
                fe.As.LogTableInsert("GetEesztUser", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                return "";
            }
            catch (Exception ex)
            {
                fe.As.LogTableInsert("GetEesztUser", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                return "";
            }
        }

        /// <summary>
        /// True only when the operator's VALID_TIME is later than now. If the query fails, rec_id
        /// stays 0, so the result is false. This check uses no 15-minute grace period, unlike
        /// EesztProcess.
        /// </summary>
        public bool EesztIsValid(decimal kezelo)
        {
            decimal rec_id = 0;
            try
            {
                rec_id =db.KEZELO
                        .Where(k => k.ID_KEZELO == kezelo && k.VALID_TIME > DateTime.Now)
                        .Select((k) => k.ID_KEZELO)
                        .FirstOrDefault();
            }
            catch (DbUpdateException ex)
            {
                fe.As.LogTableInsert("EesztIsValid", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
            }
            catch (Exception ex)
            {
                fe.As.LogTableInsert("EesztIsValid", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
            }
            if(rec_id > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Stores a login request with SAML_OK set to "N" and returns its generated id, or 0 if
        /// saving failed. The log entry has the password masked.
        /// </summary>
        public decimal EesztLoginUser(EesztLoginRec login, decimal kezelo)
        {
            EESZT_USERPASS eengedely = new EESZT_USERPASS();
            eengedely.FI_KEZELO = kezelo;
            eengedely.EESZT_USER = login.User;
            eengedely.EESZT_PASS = login.Pwd;
            eengedely.KERES_DATUM = DateTime.Now;
            eengedely.SAML_OK = "N";
            db.EESZT_USERPASS.Add(eengedely);
            try
            {
                this.fe.As.DbLog("EESZT_USERPASS|" + kezelo.ToString(), "INSERT", SerializeWithoutPass(eengedely), "EesztLoginUser");
                this.db.SaveChanges();
                return eengedely.ID_EESZT_USERPASS;
            }
            catch (DbUpdateException ex)
            {
                fe.As.LogTableInsert("EesztLoginUser", "insert", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
            }
            catch (Exception ex)
            {
                fe.As.LogTableInsert("EesztLoginUser", "insert", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
            }
            return 0;
        }

        /// <summary>
        /// Queues a KAT deleteEventEntry request for the given history id. GetEesztUser only acts
        /// as a precondition here: an empty user name stops the call. Returns an empty string on
        /// success and otherwise the fe.As.Cc message.
        /// </summary>
        public string DeleteKatEventry(decimal hist, decimal kezelo, string leres)
        {
            string kezelo_user = "";
            string modul = "KAT";
            string fuggveny = "deleteEventEntry";
            try
            {
                kezelo_user = GetEesztUser(kezelo);
                if (kezelo_user == "")
                {
                    return fe.As.Cc("Nincs beállítva a kezelő EESZT kódja!") + kezelo_user;
                }
                DateTime dt_now = DateTime.Now;
                EESZT_KOMMUNIKACIO ek = new EESZT_KOMMUNIKACIO();
                ek.FI_HISTORY = hist;
                ek.FI_KEZELO = kezelo;
                ek.EESZT_USER = EesztKommTipus(modul, fuggveny, kezelo);
                ek.EESZT_PASS = "";
                ek.EESZT_TOKEN = "";
                ek.MODUL = modul;
                ek.FUGGVENY = fuggveny;
                ek.KOMM_TIPUS = EesztKommTipus(modul, fuggveny, kezelo);
                ek.KERES = "";
                ek.KERES_DATUM = dt_now;
                ek.KULDENDO = "I";
                ek.PROBALKOZAS = 0;
                db.EESZT_KOMMUNIKACIO.Add(ek);

                // EESZT_PASS is empty here, so plain serialization is used for the log.
                this.fe.As.DbLog("EESZT_KOMMUNIKACIO|" + kezelo.ToString(), "INSERT", JsonConvert.SerializeObject(ek), "DeleteKatEventry");
                db.SaveChanges();
                return "";

            }
            catch (DbUpdateException ex)
            {
                fe.As.LogTableInsert("DeleteKatEventry", "delete", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                return fe.As.Cc("Nincs beállítva a kezelő EESZT kódja!") + kezelo_user;
            }
            catch (Exception ex)
            {
                fe.As.LogTableInsert("DeleteKatEventry", "delete", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                return fe.As.Cc("Nincs beállítva a kezelő EESZT kódja!") + kezelo_user;
            }
        }

        /// <summary>
        /// Works for any object that has an EESZT_PASS property. A non-empty value becomes "***",
        /// and a missing or empty value is left as it is. The output is compact JSON.
        /// </summary>
        private static string SerializeWithoutPass(object entity)
        {
            JObject jo = JObject.FromObject(entity);
            if (!string.IsNullOrEmpty(jo.Value<string>("EESZT_PASS")))
            {
                jo["EESZT_PASS"] = "***";
            }
            return jo.ToString(Formatting.None);
        }
    }
}
