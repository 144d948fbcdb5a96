/*
 * Lets callers view a logged EESZT request and response, start event-catalog (KAT) work for a
 * batch of history records, and queue EHR document add or delete requests. The batch methods parse
 * a tagged list, take the unit and treating doctor of each HISTORY row, and pass the work to
 * EesztProcess or DeleteKatEventry. The EHR methods do not call a remote service here. They add an
 * EESZT_KOMMUNIKACIO row with KULDENDO "I" and PROBALKOZAS 0, log it as JSON through fe.As.DbLog,
 * and save it. Every method works through the shared db context and the fe.As helper.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Xml.Linq;

namespace Elojegyzes
{
    public partial class EESZTService
    {
        /// <summary>
        /// Returns an empty record when no logged call matches. Otherwise
        /// XDocument.Parse(...).ToString() re-indents each stored XML text, and an empty or null
        /// column becomes "". Malformed stored XML makes Parse throw, and nothing here catches it.
        /// </summary>
        public XmlViewerRec EesztKatEllenorXML(decimal Id_History, string Modul, string Fuggveny, DateTime Datum)
        {
            XmlViewerRec rec = new XmlViewerRec();
            
            // All four keys must match, and KERES_DATUM is compared exactly, so Datum must be the
            // stored request timestamp. Only the first match is used.
            var e = db.EESZT_KOMMUNIKACIO.Where(e => e.FI_HISTORY == Id_History && e.MODUL == Modul && e.FUGGVENY == Fuggveny && e.KERES_DATUM == Datum).Select(i => new { keres = i.KERES_XML, valasz = i.VALASZ_XML }).FirstOrDefault();
            if(e != null)
            {
                if (!string.IsNullOrEmpty(e.keres))
                {
                    rec.KeresXML = XDocument.Parse(e.keres).ToString();
                }
                else
                {
                    rec.KeresXML = "";
                }
                if (!string.IsNullOrEmpty(e.valasz))
                {
                    rec.ValaszXML = XDocument.Parse(e.valasz).ToString();
                }
                else
                {
                    rec.ValaszXML = "";
                }
            }
            return rec;
        }
        /// <summary>
        /// Each triple's Part1 must be a numeric history id, because decimal.Parse throws on
        /// anything else. Ids with no HISTORY row are skipped silently, and the method always
        /// returns "".
        /// </summary>
        public string KatAddEvent(string ertek, string fv)
        {
            var list = TagTriple.Parse(ertek);
            foreach (var e in list)
            {
                decimal hist = decimal.Parse(e.Part1);
                var item = db.HISTORY.Where(e => e.ID_HISTORY == hist).Select(i => new { egyseg = i.FI_EGYSEG, kezelo_orvos = i.FI_KEZELOORVOS }).FirstOrDefault();
                if (item != null)
                {
                    // Work starts only when a treating doctor with a positive id is set and the
                    // unit's "Y2" parameter equals "I". Other records are passed over without any
                    // message.
                    if (item.kezelo_orvos != null && item.kezelo_orvos > 0 && fe.As.GetEgysparam(item.egyseg, "Y2") == "I")
                    {
                        // The record carries the doctor, module "KAT", the caller's function name,
                        // the history id and the unit. The remaining empty, zero and true
                        // arguments are passed as they stand.
                        EesztProcessRec process = new EesztProcessRec(item.kezelo_orvos, "KAT", fv, hist, "", new decimal(0), item.egyseg, true, new decimal(0));
                        EesztProcess(process, item.egyseg, item.kezelo_orvos.Value);
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// Unlike KatAddEvent, this makes no "Y2" unit check. It appends each DeleteKatEventry
        /// result to one string, so an empty return means no deletion reported an error.
        /// </summary>
        public string DeleteKatEventryMore(string ertek, string fv)
        {
            var list = TagTriple.Parse(ertek);
            string error = "";
            foreach (var e in list)
            {
                decimal hist = decimal.Parse(e.Part1);
                var item = db.HISTORY.Where(e => e.ID_HISTORY == hist).Select(i => new { egyseg = i.FI_EGYSEG, kezelo_orvos = i.FI_KEZELOORVOS }).FirstOrDefault();
                if (item != null)
                {
                    if (item.kezelo_orvos != null && item.kezelo_orvos > 0)
                    {
                        error += DeleteKatEventry(hist, item.kezelo_orvos.Value ,"");
                    }
                }
            }
            return error;
        }
        /// <summary>
        /// A missing HISTORY row or doctor makes the .Value access throw inside the try. The
        /// generic catch then returns the same missing-code message.
        /// </summary>
        public string ehrAddDoc(decimal hist)
        {
            string error = "";
            string user = "";
            var item = db.HISTORY.Where(e => e.ID_HISTORY == hist).Select(i => new { egyseg = i.FI_EGYSEG, kezelo_orvos = i.FI_KEZELOORVOS }).FirstOrDefault();
            var modul = "EHR";
            var fv = "EHRAddOrUpdateDoc";
            try
            {
                user = GetEesztUser(item.kezelo_orvos.Value);
                // An empty EESZT user returns early, before any row is added, so nothing is
                // queued.
                if(user=="")
                {
                    error = fe.As.Cc("Nincs beállítva a kezelő EESZT kódja!") + user ;
                    return error;
                }

                DateTime now = DateTime.Now;
                EESZT_KOMMUNIKACIO ek = new EESZT_KOMMUNIKACIO();
                ek.FI_HISTORY = hist;
                ek.FI_KEZELO = item.kezelo_orvos.Value;
                ek.EESZT_USER = user;
                ek.EESZT_PASS = "";
                ek.EESZT_TOKEN = "";
                ek.MODUL = modul;
                ek.FUGGVENY = fv;
                ek.KOMM_TIPUS = EesztKommTipus(modul, fv, item.kezelo_orvos.Value);
                // The add request stores no request body. The history id and the function name are
                // the only identifiers in the row.
                ek.KERES = "";
                ek.KERES_DATUM = now;
                ek.KULDENDO = "I";
                ek.PROBALKOZAS = 0;

                db.EESZT_KOMMUNIKACIO.Add(ek);

                fe.As.DbLog("EESZT_KOMMUNIKACIO|" + hist.ToString(), "INSERT", "" + Newtonsoft.Json.JsonConvert.SerializeObject(ek), "ehrAddDoc");

                // Only this call writes the queued row. Insert failures surface here as
                // DbUpdateException.
                db.SaveChanges();



            }
            catch (DbUpdateException sqlEx)
            {
                // Both handlers log the inner exception message when there is one, else the outer
                // message. The caller still gets the missing-code text with the user appended.
                fe.As.LogTableInsert("DeleteKatEventry", "delete", sqlEx.InnerException == null ? sqlEx.Message : sqlEx.InnerException.Message, fe.As.GetKezelo());
                error = fe.As.Cc("Nincs beállítva a kezelő EESZT kódja!") + user;
            }
            catch (Exception ex)
            {
                fe.As.LogTableInsert("DeleteKatEventry", "delete", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                error = fe.As.Cc("Nincs beállítva a kezelő EESZT kódja!") + user;
            }
            return error;
        }
        /// <summary>
        /// Follows the same queue-and-save steps as ehrAddDoc, but the row's request carries the
        /// document to remove.
        /// </summary>
        public string EhrDeleteDoc(decimal hist, string docId, string version)
        {
            string error = "";
            string user = "";
            var item = db.HISTORY.Where(e => e.ID_HISTORY == hist).Select(i => new { egyseg = i.FI_EGYSEG, kezelo_orvos = i.FI_KEZELOORVOS }).FirstOrDefault();
            var modul = "EHR";
            var fv = "deleteDocument";
            // For example, docId "D1" and version "3" give the request "D1|3".
            var keres = docId + "|" + version;
            try
            {
                user = GetEesztUser(item.kezelo_orvos.Value);
                if (user == "")
                {
                    error = fe.As.Cc("Nincs beállítva a kezelő EESZT kódja!") + user;
                    return error;
                }

                DateTime now = DateTime.Now;
                EESZT_KOMMUNIKACIO ek = new EESZT_KOMMUNIKACIO();
                ek.FI_HISTORY = hist;
                ek.FI_KEZELO = item.kezelo_orvos.Value;
                ek.EESZT_USER = user;
                ek.EESZT_PASS = "";
                ek.EESZT_TOKEN = "";
                ek.MODUL = modul;
                ek.FUGGVENY = fv;
                ek.KOMM_TIPUS = EesztKommTipus(modul, fv, item.kezelo_orvos.Value);
                // The agent needs the document to delete: "id|version".
                ek.KERES = keres;
                ek.KERES_DATUM = now;
                ek.KULDENDO = "I";
                ek.PROBALKOZAS = 0;

                db.EESZT_KOMMUNIKACIO.Add(ek);

                // The log key uses docId, where ehrAddDoc uses the history id.
                fe.As.DbLog("EESZT_KOMMUNIKACIO|" + docId, "INSERT", "" + Newtonsoft.Json.JsonConvert.SerializeObject(ek), "EhrDeleteDoc");

                db.SaveChanges();



            }
            catch (DbUpdateException sqlEx)
            {
                fe.As.LogTableInsert("EhrDeleteDoc", "delete", sqlEx.InnerException == null ? sqlEx.Message : sqlEx.InnerException.Message, fe.As.GetKezelo());
                error = fe.As.Cc("Nincs beállítva a kezelő EESZT kódja!") + user;
            }
            catch (Exception ex)
            {
                fe.As.LogTableInsert("EhrDeleteDoc", "delete", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                error = fe.As.Cc("Nincs beállítva a kezelő EESZT kódja!") + user;
            }
            return error;
        }
    }
}
