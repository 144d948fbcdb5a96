/*
 * Loads and saves a patient's family-history rows through the EF context db, lists supply-type and
 * active restriction-code lookups, and sends JSON requests to the Eluker web service. The database
 * readers and the saver log failures through fe.As.LogTableInsert, using the inner exception's
 * message when there is one. They then return an empty list or "error" instead of throwing;
 * VenKorlList alone rethrows. ElukerList and ElukerSave both post through PostAsync, block on it
 * with .Result, pass the reply through Ekezet and read it with System.Text.Json into
 * IgenylistaResponse.
 */
using Barcoder.Code128;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Elojegyzes.Services;
using HtmlAgilityPack;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.SignalR;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using QRCoder;
using System.Text;
using System.Text.Json;

namespace Elojegyzes
{
    public partial class EESZTService
    {
        /// <summary>
        /// Returns every family-history row whose IF_BETEG equals Id_Beteg, mapped into records.
        /// The query runs at ToList inside the try, so a database error yields an empty list, the
        /// same result as a patient with no rows.
        /// </summary>
        public List<ECsaladiAnamnezisRec> CsaladiAnamLoad(decimal Id_Beteg)
        {
            try
            {
                List<ECsaladiAnamnezisRec> list = db.ECSALADIANAMNEZIS.Where(e => e.IF_BETEG == Id_Beteg)
                    .Select(e => new ECsaladiAnamnezisRec(e.ID_CSALADIANAMNEZIS, e.IF_BETEG, e.EESZT_SZOTAR_ROKONSAGIFOK, e.ELETKOR, e.EESZT_SZOTAR_BETEGSEG_KOD, e.BNO_KOD))
                    .ToList();
                return list;
            }
            catch (DbUpdateException ex)
            {
                fe.As.LogTableInsert("CsaladiAnamLoad", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return new List<ECsaladiAnamnezisRec>();
            }
            catch (Exception ex)
            {
                fe.As.LogTableInsert("CsaladiAnamLoad", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return new List<ECsaladiAnamnezisRec>();
            }
        }

        /// <summary>
        /// Handles the records one at a time and calls SaveChanges after each. A positive ID loads
        /// the existing row with Find and overwrites its fields; an ID of zero builds a new entity
        /// and adds it. Returns "" when every record went through, the fe.Cc text for an ID that is
        /// not found, or "error" on a failed save. In both failure cases the earlier records have
        /// already been passed to SaveChanges.
        /// </summary>
        public string CsaladiAnamSave(List<ECsaladiAnamnezisRec> list)
        {
            ECSALADIANAMNEZIS E;
            foreach (var r in list)
            {
                E = new ECSALADIANAMNEZIS();
                // A negative ID is neither above zero nor equal to it, so a fresh entity is filled
                // but never added, and SaveChanges has nothing of it to write.
                if (r.ID_CSALADIANAMNEZIS > 0)
                {
                    E = db.ECSALADIANAMNEZIS.Find(r.ID_CSALADIANAMNEZIS);
                    if (E == null)
                        return fe.Cc("Nincs ilyen rekord az adatbázisban!");
                }
                E.IF_BETEG = (decimal)r.IF_BETEG;
                E.EESZT_SZOTAR_ROKONSAGIFOK = r.RokonsagiFok;
                E.ELETKOR = r.EletkorTart;
                E.EESZT_SZOTAR_BETEGSEG_KOD = r.BetegsegKod;
                E.BNO_KOD = r.BnoKod;
                if (r.ID_CSALADIANAMNEZIS == 0)
                {
                    db.ECSALADIANAMNEZIS.Add(E);
                }
                try
                {
                    // The log call runs before SaveChanges and serializes E as it stands; its
                    // label carries the incoming ID, so a new row is logged as
                    // ECSALADIANAMNEZIS|0.
                    fe.As.DbLog("ECSALADIANAMNEZIS" + "|" + r.ID_CSALADIANAMNEZIS, "INSERT", JsonConvert.SerializeObject(E), "CsaladiAnamSave");
                    db.SaveChanges();
                }
                catch (DbUpdateException ex)
                {
                    fe.As.LogTableInsert("CsaladiAnamLoad", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                    return "error";
                }
                catch (Exception ex)
                {
                    fe.As.LogTableInsert("CsaladiAnamLoad", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                    return "error";
                }
            }
            return "";
        }

        /// <summary>
        /// Only rows whose CODE is "SUPPLYTYPES" are mapped into records; a failure is logged and
        /// gives an empty list.
        /// </summary>
        public List<ElukerSupplTypesRec> ElukerSupplyTypesList()
        {
            try
            {
                IQueryable<ELUKER_SUPPLYTYPES> q = db.ELUKER_SUPPLYTYPES.Where(e => e.CODE == "SUPPLYTYPES");
                return q.Select(e => new ElukerSupplTypesRec(e.ID_ELUKER_SUPPLYTYPES, e.CODE, e.NAME, e.KOD, e.NEV, e.CAN_TERRITORIAL_CARE)).ToList();
            }
            catch (DbUpdateException ex)
            {
                fe.As.LogTableInsert("ElukerSupplyTypesList", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return new List<ElukerSupplTypesRec>();
            }
            catch (Exception ex)
            {
                fe.As.LogTableInsert("ElukerSupplyTypesList", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return new List<ElukerSupplTypesRec>();
            }
        }
        /// <summary>
        /// Sends jsonData as a UTF-8 application/json body through the shared _httpClient and
        /// returns the reply text. EnsureSuccessStatusCode throws HttpRequestException for any
        /// non-2xx status, so an error body is never returned.
        /// </summary>
        public async Task<string> PostAsync(string url, string jsonData)
        {
            var content = new StringContent(jsonData, Encoding.UTF8, "application/json");

            var response = await _httpClient.PostAsync(url, content);
            response.EnsureSuccessStatusCode();

            return await response.Content.ReadAsStringAsync();
        }

        /// <summary>
        /// Replaces literal escape text, a backslash followed by u and four hex digits, with the
        /// accented letters shown, both lower and upper case. Escapes not in this set stay as they
        /// are. Null or empty input comes back unchanged.
        /// </summary>
        public string Ekezet(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;

            return text
                .Replace("\\u00f6", "ö")
                .Replace("\\u00fc", "ü")
                .Replace("\\u00f3", "ó")
                .Replace("\\u0151", "ő")
                .Replace("\\u00fa", "ú")
                .Replace("\\u00e9", "é")
                .Replace("\\u00e1", "á")
                .Replace("\\u0171", "ű")
                .Replace("\\u00ed", "í")
                .Replace("\\u00d6", "Ö")
                .Replace("\\u00dc", "Ü")
                .Replace("\\u00d3", "Ó")
                .Replace("\\u0150", "Ő")
                .Replace("\\u00da", "Ú")
                .Replace("\\u00c9", "É")
                .Replace("\\u00c1", "Á")
                .Replace("\\u0170", "Ű")
                .Replace("\\u00cd", "Í");
        }

        /// <summary>
        /// Asks for one TAJ's requests between two dates, each formatted with yyyy-MM-dd. The
        /// credentials are sent both in the query string and in the JSON body. The whole
        /// deserialized response goes back to the caller.
        /// </summary>
        public IgenylistaResponse ElukerList(string Taj, DateTime fromDate, DateTime toDate)
        {
            var msg = new { username = "user", password = "pass", auth_type = "OJOTE" };
            string jsonmsg = JsonConvert.SerializeObject(msg);
            // The host is that of the setting ElukerURL, the address ElukerSave posts to.
            string url = $"{new Uri(Configuration["ElukerURL"]).GetLeftPart(UriPartial.Authority)}/api/travelcostreqs?username=user&password=pass&auth_type=OJOTE&medorg_code=&date_from={fromDate.ToString("yyyy-MM-dd")}&date_to={toDate.ToString("yyyy-MM-dd")}&date_type=ETD&taj={Taj}";

            // Blocking on .Result means a network failure or a non-success status reaches the
            // caller as an AggregateException wrapping the original error, since nothing here
            // catches it.
            var jsonResult = PostAsync(url, jsonmsg).Result;
            jsonResult = Ekezet(jsonResult);
            // Case-insensitive matching lets lower-case JSON keys bind to the model's capitalised
            // properties.
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };

            var response = System.Text.Json.JsonSerializer.Deserialize<Models.IgenylistaResponse>(jsonResult, options);

            var message = response.Message;
            var status = response.Status;
            var errorCode = response.ErrorCode;
            var errorText = response.ErrorText;

            return response;
        }

        /// <summary>
        /// Fills username, password and medorg_code in the caller's model from configuration,
        /// overwriting any values it held. It then posts the whole model as JSON to the ElukerURL
        /// address.
        /// </summary>
        public string ElukerSave(ElukerJsonClass model)
        {
            model.username = Configuration["ElukerUser"];
            model.password = Configuration["ElukerPass"];
            model.medorg_code = Configuration["NEAKJelentoKod"];
            string jsonmsg = JsonConvert.SerializeObject(model);

            var url = Configuration["ElukerURL"];

            var jsonResult = PostAsync(url, jsonmsg).Result;
            jsonResult = Ekezet(jsonResult);

            // Read as ElukerList reads it: Newtonsoft ignores the JsonPropertyName keys (error_code, error_txt).
            var response = System.Text.Json.JsonSerializer.Deserialize<Models.IgenylistaResponse>(jsonResult, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });

            var message = response.Message;
            var status = response.Status;
            var errorCode = response.ErrorCode;
            var errorText = response.ErrorText;

            // Callers get an empty string when the service took the request, else its error text.
            return errorCode == 0 ? "" : errorText;
        }

        /// <summary>
        /// Lists restriction codes whose AKTIV is "I", each with a flag. When Id_Ven is zero every
        /// flag is false. Otherwise a code's flag is true when VEN_KORLATOZAS has a row linking it
        /// to Id_Ven. For example, with Id_Ven 5, code ID 3 is flagged when a row with FI_VEN 5 and
        /// FI_VEN_KORLKOD 3 exists.
        /// </summary>
        public List<EesztJogsiKorlKodRec> VenKorlList(decimal Id_Ven)
        {
            try
            {
                if (Id_Ven == decimal.Zero)
                {
                    var p = db.VEN_KORLKOD.Where(k => k.AKTIV == "I")
                    .Select(k => new EesztJogsiKorlKodRec(k.ID_VEN_KORLKOD, k.KOD, k.MEGNEVEZES, false)).ToList();
                    return p;
                }
                else
                {
                    // The Any sits inside the projection, so the flag is worked out separately for
                    // each listed code.
                    var p = db.VEN_KORLKOD.Where(k => k.AKTIV == "I")
                    .Select(k => new EesztJogsiKorlKodRec(
                        k.ID_VEN_KORLKOD, k.KOD, k.MEGNEVEZES,
                        db.VEN_KORLATOZAS.Any(w => (w.FI_VEN == Id_Ven && w.FI_VEN_KORLKOD == k.ID_VEN_KORLKOD)))
                    ).ToList();
                    return p;
                }
            }
            catch (Exception)
            {
                // The exception is rethrown unchanged and unlogged, unlike in the other database
                // methods here.
                throw;
            }
        }
    }
}
