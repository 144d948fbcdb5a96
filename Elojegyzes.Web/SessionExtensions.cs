/*
 * Keeps per-session UI translations. Set and Get store any object in the ASP.NET Core session as
 * JSON text, and SessionServices maps display strings to the current language. The tables live in
 * working-directory files named Resource-{code}.json, each an array of single-property objects;
 * Nyelvek and NyelvekEdit parse that shape and SaveLang writes it back. The session key "nyelv"
 * holds the table as JSON and "lang" the language code. The flag "nyelv_valtas" ("I" or "N")
 * decides whether Nyelvek rereads the file into the shared dictionary D, and when a debug setting
 * is present N adds unknown strings to the file.
 */
using Elojegyzes.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Localization;
using Microsoft.AspNetCore.Mvc.Rendering;
using Elojegyzes.Web.Pages.Resources;
using Newtonsoft.Json;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json.Linq;
using Elojegyzes.Data;



namespace Elojegyzes.Web {

    public static class SessionExtensions
    {
        /// <summary>
        /// Stores the Json.NET serialization of value under key, replacing any earlier value;
        /// Get&lt;T&gt; reads it back.
        /// </summary>
        public static void Set<T>(this ISession session, string key, T value)
        {
             session.SetString(key, JsonConvert.SerializeObject(value));
        }

        /// <summary>
        /// Returns default(T) when the key is missing, otherwise deserializes the stored JSON, so T
        /// must match the type that was stored.
        /// </summary>
        public static T? Get<T>(this ISession session, string key)
        {
            var value = session.GetString(key);

            return value == null? default(T) : JsonConvert.DeserializeObject<T>(value);
        }
    }

    public class SessionServices
    {
        public SessionServices(EloDbContext db,IHttpContextAccessor httpContextAccessor, IConfiguration conf, IStringLocalizer<ResourceClass> local, AdminService As)
        {
            this.db = db;
            this.httpContextAccessor = httpContextAccessor;
            this.conf = conf;
            this.local = local;
            this.As = As;
        }

        private readonly EloDbContext db;
        private readonly IHttpContextAccessor httpContextAccessor;
        private readonly IConfiguration conf;
        private readonly IStringLocalizer<ResourceClass> local;
        private readonly AdminService As;

        public Dictionary<string, string> Nyelv { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Current translation table from source text to translated text, shared by N, Nyelvek and
        /// Nyelv_plusz and replaced by Nyelvek on each reload.
        /// </summary>
        public Dictionary<string, string> D { get; set; } = new Dictionary<string, string>();
        public List<SelectListItem>? Language { get; set; }
        /// <summary>
        /// Uses the resource-based localizer, which is separate from the JSON tables that N uses;
        /// the LocalizedString converts implicitly to its value.
        /// </summary>
        public string GetMessage(string key)
        {
            var localizedString = local[key];
            return localizedString;
        }

        /// <summary>
        /// Reloads D only when the session flag is "I" and otherwise returns the existing D; the
        /// flag is reset to "N" on every call, so later calls skip the file until "I" is set again.
        /// </summary>
        public Dictionary<string, string> Nyelvek(HttpContext ses, string nyelv)
        {
            if (httpContextAccessor.HttpContext.Session.GetString("nyelv_valtas") == "I")
            {
                try
                {

                    if (File.Exists("Resource-" + nyelv + ".json"))
                    {
                        var batchJson1 = "";

                        D = null;
                        D = new Dictionary<string, string>();
                        batchJson1 = File.ReadAllText("Resource-" + nyelv + ".json");
                        var arrObj = JArray.Parse(batchJson1);

                        // Each property becomes one entry, e.g. [{"Mentés":"Save"}] gives
                        // D["Mentés"] = "Save"; a repeated key makes Add throw, which the catch
                        // logs, leaving D partly filled.
                        foreach (var obj in arrObj.Children<JObject>())
                        {
                            foreach (JProperty singleProp in obj.Properties())
                            {
                                string name = singleProp.Name;
                                string value = (string)singleProp.Value;
                                D.Add(name, value);
                            }
                        }
                    }
                    else
                    //nyelv file-ja ures lesz "{}" parameter de gyakorlatilag nem tortenik semmi
                    {
                        // A missing file leaves D empty rather than keeping the previous
                        // language's entries.
                        D = null;
                        D = new Dictionary<string, string>();
                    }
                }
                catch (Exception ex)
                {
                    // The inner exception's message is preferred when there is one; nothing is
                    // rethrown, so the caller still receives D.
                    As.LogTableInsert("Nyelvek", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                }
            }
            httpContextAccessor.HttpContext.Session.SetString("nyelv_valtas", "N");
            return D;
        }

        /// <summary>
        /// Adds the text as its own translation; Add throws if the key is already in D, so it is
        /// only called after a failed lookup.
        /// </summary>
        public void Nyelv_plusz(string szoveg)
        {
            D.Add(szoveg, szoveg);

        }
        public string N(HttpContext ses, string szoveg)
        {
            var debug = conf.GetValue<string>("Fejleszt:fejleszt");

            string nyelv = ses.Session.GetString("nyelv");
            string language_code = ses.Session.GetString("lang");


            // With no table in the session the text is returned untranslated.
            if (nyelv == null)
                return szoveg;

            // An empty or "{}" table forces a reload from the file named by "lang"; the result
            // goes to Set in the Bll namespace under "nyelv" and is read back.
            if (nyelv == "" || nyelv == "{}")
            {
                //előfordulhat h a "nyelv" üres lesz visszatérve a fájlból:Resource-HU.json
                ses.Session.SetString("nyelv_valtas", "I");
                Elojegyzes.Bll.SessionExtensions.Set<Dictionary<string, string>>(ses.Session, "nyelv", Nyelvek(ses, ses.Session.GetString("lang")));
                nyelv = ses.Session.GetString("nyelv");
            }



            // D is filled from the session JSON only when it is empty, so a D already loaded by
            // Nyelvek takes precedence over the session copy.
            if (D.Count == 0)
            {
                D = JsonConvert.DeserializeObject<Dictionary<string, string>>(nyelv);

            }

            //mentés a nyelv file-ba a fordításokkal 


            string valt;
            if (D.TryGetValue(szoveg, out valt))
            //kulcs
            {
                return valt;

            }
            else
            {
                // Without the "Fejleszt:fejleszt" setting, a missing entry just returns the source
                // text.
                if (debug == null)
                {
                    return szoveg;
                }
                else
                {
                    // With the setting, the text is added to D, the table is saved and reread, and
                    // the text is returned; for any code other than HU it gets a trailing "-",
                    // e.g. "Mentés" becomes "Mentés-".
                    if (language_code == "HU")
                    {
                        Nyelv_plusz(szoveg);
                        SaveLang(language_code, D);
                        ses.Session.SetString("nyelv_valtas", "I");
                        Nyelvek(ses, language_code);
                        return szoveg;
                    }
                    else
                    {
                        Nyelv_plusz(szoveg);

                        SaveLang(language_code, D);
                        ses.Session.SetString("nyelv_valtas", "I");
                        Nyelvek(ses, language_code);
                        return szoveg + "-";
                    }

                }
            }
        }

        /// <summary>
        /// Translates using the current request, then underlines the character after the first
        /// ampersand: in "Fi&amp;le" the ampersand sits at index 2, giving "Fi" +
        /// "&lt;u&gt;l&lt;/u&gt;" + "e". The ampersand must be followed by at least one character.
        /// </summary>
        public string N(string szoveg)
        {
            string t = N(
                    httpContextAccessor.HttpContext,
                    szoveg);

            if (t.IndexOf("&") > -1)
            {
                t = t.Substring(0, t.IndexOf("&")) + "<u>" + t.Substring(t.IndexOf("&") + 1, 1) + "</u>" + t.Substring(t.IndexOf("&") + 2);
            }

            return t;
        }


        /// <summary>
        /// Writes d in the shape Nyelvek parses; JsonConvert.ToString quotes and escapes each key
        /// and value, so one entry a→b becomes [{"a":"b"}] and an empty d gives [].
        /// </summary>
        public void SaveLang(string language_code, Dictionary<string, string> d)
        {
            var batchJson = "[";

            var count = 0;

            foreach (var item in d)
            {

                count++;
                if (count != 1)
                    batchJson += ",";



                batchJson += "{" + JsonConvert.ToString(item.Key) + ":" + JsonConvert.ToString(item.Value) + "}";
            }
            batchJson += "]";

            // File.Delete does not throw when the file is absent, so the first save of a language
            // also works.
            File.Delete("Resource-" + language_code + ".json");
            File.WriteAllText("Resource-" + language_code + ".json", batchJson);
        }

        /// <summary>
        /// Reads straight from the file, bypassing the session and D, and returns one LangRecord
        /// per entry in dictionary enumeration order.
        /// </summary>
        public List<LangRecord> GetLang(HttpContext ses, string lang)
        {
            Dictionary<string, string> telj = new Dictionary<string, string>();
            telj = NyelvekEdit(ses, lang);
            List<LangRecord> ll = new List<LangRecord>();
            foreach (var item in telj)
            {
                ll.AddRange(new List<LangRecord>() { new LangRecord(item.Key, item.Value) });
            }
            return ll;
        }

        /// <summary>
        /// Same parse as Nyelvek but with no session flag or try/catch: a missing file gives an
        /// empty dictionary, while malformed JSON or a repeated key throws to the caller.
        /// </summary>
        public Dictionary<string, string> NyelvekEdit(HttpContext ses, string nyelv)
        {

            Dictionary<string, string> _myList = new Dictionary<string, string>();
            if (File.Exists("Resource-" + nyelv + ".json"))
            {
                string batchJson1 = File.ReadAllText("Resource-" + nyelv + ".json");
                var arrObj = JArray.Parse(batchJson1);

                foreach (var obj in arrObj.Children<JObject>())
                {
                    foreach (JProperty singleProp in obj.Properties())
                    {
                        string name = singleProp.Name;
                        string value = (string)singleProp.Value;
                        _myList.Add(name, value);
                    }
                }
            }

            return _myList;
        }
        /// <summary>
        /// Hozzaadja a lehetsegest a portalhoz projekt szinten letezo nyelvekbol valo valasztasra
        /// </summary>
        public List<SelectListItem>? Lang()
        {
            // Each property name becomes an option value and its value the shown text; a missing
            // file returns null and leaves Language unchanged.
            if (File.Exists("Language.json"))
            {
                Language = new List<SelectListItem>();
                var batchJson = File.ReadAllText("Language.json");
                var obj = JArray.Parse(batchJson);

                foreach (var jObject in obj.Children<JObject>())
                {
                    foreach (JProperty jProperty in jObject.Properties())
                    {
                        Language.Add(new SelectListItem()
                        {
                            Value = jProperty.Name,
                            Text = (string)jProperty.Value!
                        });
                    }
                }
                return Language;
            }
            else
                return null;
        }

    }
}
