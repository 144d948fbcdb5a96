/*
 * Stores users' EESZT login data on the KEZELO row and turns each login attempt into a request row
 * that the method then waits on. The token and mobile-token logins first save the submitted user
 * and password on KEZELO. They then insert an EESZT_TOKEN or EESZT_MOBILTOKEN row with SAML_OK "N"
 * and poll it once a second until SAML_OK reads "I" or 30 polls pass, returning an empty string on
 * success and error text otherwise. InsertEesztEszig only records a request with a fresh nonce and
 * UID. Every DbLog call here passes its entity through SerializeForLog so passwords and one-time
 * codes are masked.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;

namespace Elojegyzes
{
    public partial class EESZTService
    {
        /// <summary>
        /// The context, the other services and the configuration come from the caller; the Eluker
        /// methods of this partial class read Configuration and _httpClient as well.
        /// </summary>
        public EESZTService(EloDbContext db, FESZService fe, UserService us, IConfiguration configuration)
        {
            this.db = db;
            this.fe = fe;
            this.us = us;
            // Each service instance owns its own HttpClient, which PostAsync sends the Eluker
            // requests through.
            this._httpClient = new HttpClient();
            Configuration = configuration;
        }

        private EloDbContext db;
        private FESZService fe;
        private UserService us;
        private readonly HttpClient _httpClient;
        private readonly IConfiguration Configuration;
        public string Is_user { get; set; }

        public List<EesztRssRec> GetRss()
        {
            try
            {

                // Lists only active (AKTIV "I") entries, oldest publish date first; the anonymous
                // projection limits the SQL to the four columns the record needs.
                return db.EESZT_RSS
                .Where(r => r.AKTIV == "I")
                .OrderBy(r => r.PUBLISHDATE)
                .Select(r => new { r.PUBLISHDATE, r.LINK, r.TITLE, r.SUMMARY_TEXT })
                .Select(t => new EesztRssRec(
                    t.PUBLISHDATE,
                    t.LINK,
                    t.TITLE,
                    t.SUMMARY_TEXT
                )).ToList();

            }
            catch (DbUpdateException ex)
            {
                fe.As.LogTableInsert("GetRss", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
            }
            catch (Exception ex)
            {
                fe.As.LogTableInsert("GetRss", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
            }

            // Reached only after a logged failure, so null means the query failed, while an empty
            // list means there are no active entries.
            return null;
        }

        public EesztLoginKezeloAdatok GetEesztLoginKezeloAdatok(decimal kezelo)
        {
            try
            {
                // SingleOrDefault gives null when the user id has no row; a second matching row
                // throws and is caught, so both cases reach the caller as null.
                return
                    db.KEZELO
                    .Where(k => k.ID_KEZELO == kezelo)
                    .Select(k => new { k.ID_KEZELO, k.EESZT_USER, k.EESZT_PASS, k.EESZT_PASS_MENT, k.EESZT_TOKEN_ID })
                    .Select(t => new EesztLoginKezeloAdatok(
                        t.ID_KEZELO,
                        t.EESZT_USER,
                        t.EESZT_PASS,
                        t.EESZT_PASS_MENT,
                        t.EESZT_TOKEN_ID
                    )).SingleOrDefault();
            }
            catch (DbUpdateException ex)
            {
                fe.As.LogTableInsert("GetEesztLoginKezeloAdatok", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                return null;
            }
            catch (Exception ex)
            {
                fe.As.LogTableInsert("GetEesztLoginKezeloAdatok", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                return null;
            }
        }

        public string GetNonce(decimal kezelo)
        {
            // Built from the user id and the local time to the second: user 12 gives "NONCE_12_"
            // followed by the time as yyyy.MM.dd HH:mm:ss, so two calls for one user within the
            // same second give the same nonce.
            return "NONCE_" + kezelo.ToString() + "_" + DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss");
        }

        public string UUID()
        {
            // Format "N" gives 32 hex digits with no hyphens.
            return Guid.NewGuid().ToString("N");
        }

        public string InsertEesztEszig(decimal kezelo)
        {
            EesztLoginKezeloAdatok kadat = GetEesztLoginKezeloAdatok(kezelo);
            // The row is only stored here; the method waits for no answer and returns an empty
            // string once the insert succeeds.
            EESZT_ESZIG a = new EESZT_ESZIG();
            a.FI_KEZELO = kezelo;
            a.EESZT_USER = kadat.EesztUser;
            a.NONCE = GetNonce(kezelo);
            a.UID = UUID();
            a.KERES_DATUM = DateTime.Now;
            db.EESZT_ESZIG.Add(a);
            try
            {
                db.SaveChanges();
                return "";
            }
            catch (DbUpdateException ex)
            {
                fe.As.LogTableInsert("InsertEesztEszig", "insert", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                return fe.Cc("Nem sikerült az eszig indítása!");
            }
            catch (Exception ex)
            {
                fe.As.LogTableInsert("InsertEesztEszig", "insert", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                return fe.Cc("Nem sikerült az eszig indítása!");
            }
        }

        public string EesztTokenLogin(EesztLoginRec e, decimal kezelo)
        {
            int ii;
            string err;

            KEZELO kezelo_objektum = new KEZELO();
            kezelo_objektum = db.KEZELO.Find(kezelo);
            if (kezelo_objektum != null)
            {
                kezelo_objektum.EESZT_USER = e.User;
                kezelo_objektum.EESZT_PASS = e.Pwd;

                // This save commits the new credentials before the token row exists, so they stay
                // stored even when the token request later fails or times out.
                try
                {
                    fe.As.DbLog("KEZELO eeszt_user|" + kezelo.ToString(), "UPDATE", SerializeForLog(kezelo_objektum, "EESZT_PASS"), "EesztTokenLogin");
                    db.SaveChanges();
                }
                catch (DbUpdateException ex)
                {
                    fe.As.LogTableInsert("EesztTokenLogin", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                    return fe.Cc("Hiba a Token belépésben");
                }
                catch (Exception ex)
                {
                    fe.As.LogTableInsert("EesztTokenLogin", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                    return fe.Cc("Hiba a Token belépésben");
                }
            }
            else
            {
                return fe.Cc("Nem sikerült a felhasználó azonosítása!");
            }

            ii = 0;
            err = "";
            // A new request starts with SAML_OK "N"; the loop below treats only "I" as a completed
            // login.
            EESZT_TOKEN a = new EESZT_TOKEN();
            a.FI_KEZELO = kezelo;
            a.EESZT_USER = e.User;
            a.EESZT_PASS = e.Pwd;
            a.OTP = e.Token;
            a.KERES_DATUM = DateTime.Now;
            a.SAML_OK = "N";
            db.EESZT_TOKEN.Add(a);
            try
            {
                // The log entry is written before SaveChanges, with password and OTP masked; the
                // save assigns ID_EESZT_TOKEN, which every poll filters on.
                fe.As.DbLog("EESZT_TOKEN|" + kezelo.ToString(), "INSERT", SerializeForLog(a, "EESZT_PASS", "OTP"), "EesztTokenLogin");
                db.SaveChanges();
                decimal tokenid = a.ID_EESZT_TOKEN;
                // Each pass sleeps one second, then reads SAML_OK, so a login that never completes
                // blocks the calling thread for about 30 seconds. The projected query reads the
                // database on every pass instead of the tracked entity's cached "N". Trim lets a
                // padded value such as "I " count as "I"; a null SAML_OK or a missing row throws
                // and ends in the generic error below.
                while (ii < 30)
                {
                    Thread.Sleep(1000);
                    ii ++;
                    if (
                        db.EESZT_TOKEN.Where(ee =>
                                    ee.ID_EESZT_TOKEN
                                    ==
                                    a.ID_EESZT_TOKEN
                                ).Select(ee => ee.SAML_OK).First().Trim() == "I")
                    {
                        ii = 100;
                        return "";
                    }
                }

                // After 30 polls without "I", the row's HIBA text is appended to the failure
                // message; a null HIBA appends nothing.
                err = db.EESZT_TOKEN.Where(ee =>
                                    ee.ID_EESZT_TOKEN
                                    ==
                                    a.ID_EESZT_TOKEN
                                ).Select(ee => ee.HIBA).First();
                return fe.Cc("nem_sikerult_a_tokenes_belepes") + err;
            }
            catch (DbUpdateException ex)
            {
                fe.As.LogTableInsert("EesztTokenLogin", "save eeszt_tkoen", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                return fe.Cc("nem_sikerult_a_tokenes_belepes");
            }
            catch (Exception ex)
            {
                fe.As.LogTableInsert("EesztTokenLogin", "save eeszt_tkoen", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                return fe.Cc("nem_sikerult_a_tokenes_belepes");
            }
        }

        /// <summary>
        /// Follows the same flow as EesztTokenLogin against EESZT_MOBILTOKEN, except that the
        /// password is not copied into the request row and the code is stored in MOTP.
        /// </summary>
        public string EesztMobilTokenLogin(EesztLoginRec e, decimal kezelo)
        {
            int ii;
            string err;

            KEZELO kezelo_objektum = new KEZELO();
            kezelo_objektum = db.KEZELO.Find(kezelo);
            if (kezelo_objektum != null)
            {
                kezelo_objektum.EESZT_USER = e.User;
                kezelo_objektum.EESZT_PASS = e.Pwd;

                try
                {
                    fe.As.DbLog("KEZELO eeszt_user|" + kezelo.ToString(), "UPDATE", SerializeForLog(kezelo_objektum, "EESZT_PASS"), "EesztMobilTokenLogin");
                    db.SaveChanges();
                }
                catch (DbUpdateException ex)
                {
                    fe.As.LogTableInsert("EesztMobilTokenLogin", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                    return fe.Cc("Hiba a Mobil belépésben");
                }
                catch (Exception ex)
                {
                    fe.As.LogTableInsert("EesztMobilTokenLogin", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                    return fe.Cc("Hiba a Mobil belépésben");
                }
            }
            else
            {
                return fe.Cc("Nem sikerült a felhasználó azonosítása!");
            }

            ii = 0;
            err = "";
            EESZT_MOBILTOKEN a = new EESZT_MOBILTOKEN();
            a.FI_KEZELO = kezelo;
            a.EESZT_USER = e.User;
            a.MOTP = e.Token;
            a.KERES_DATUM = DateTime.Now;
            a.SAML_OK = "N";
            db.EESZT_MOBILTOKEN.Add(a);
            try
            {
                // Only MOTP needs masking, since the mobile request row carries no password.
                fe.As.DbLog("EESZT_MOBILTOKEN|" + kezelo.ToString(), "INSERT", SerializeForLog(a, "MOTP"), "EesztMobilTokenLogin");
                db.SaveChanges();
                decimal tokenid = a.ID_EESZT_MOBILTOKEN;
                // Makes the same 30 one-second polls as the token login, keyed on the id the save
                // just assigned.
                while (ii < 30)
                {
                    Thread.Sleep(1000);
                    ii += 1;
                    if (
                        db.EESZT_MOBILTOKEN.Where(ee =>
                                    ee.ID_EESZT_MOBILTOKEN
                                    ==
                                    a.ID_EESZT_MOBILTOKEN
                                ).Select(ee => ee.SAML_OK).First().Trim() == "I")
                    {
                        ii = 100;
                        return "";
                    }
                }

                err = db.EESZT_MOBILTOKEN.Where(ee =>
                                    ee.ID_EESZT_MOBILTOKEN
                                    ==
                                    a.ID_EESZT_MOBILTOKEN
                                ).Select(ee => ee.HIBA).First();
                return fe.Cc("nem_sikerult_a_mobiltokenes_belepes") + err;                
            }
            catch (DbUpdateException ex)
            {
                fe.As.LogTableInsert("EesztMobilTokenLogin", "save eeszt_mobiltoken", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                return fe.Cc("nem_sikerult_a_mobiltokenes_belepes");
            }
            catch (Exception ex)
            {
                fe.As.LogTableInsert("EesztMobilTokenLogin", "save eeszt_mobiltoken", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                return fe.Cc("nem_sikerult_a_mobiltokenes_belepes");
            }
        }

        /// <summary>
        /// Serializes the entity's properties to a JObject and replaces each named property that
        /// holds a value with "***". With "EESZT_PASS", {"EESZT_USER":"u","EESZT_PASS":"p"} is
        /// logged as {"EESZT_USER":"u","EESZT_PASS":"***"}. Names missing from the object or
        /// holding null are left as they are, so the log still shows whether a value was set. The
        /// result is single-line JSON.
        /// </summary>
        private static string SerializeForLog(object entity, params string[] secretProperties)
        {
            JObject json = JObject.FromObject(entity);
            foreach (string name in secretProperties)
            {
                if (json[name] != null && json[name].Type != JTokenType.Null)
                {
                    json[name] = "***";
                }
            }
            return json.ToString(Formatting.None);
        }

    }
}
