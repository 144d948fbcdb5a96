/*
 * Hands out fresh numeric ids per table and manages translated UI text for the admin service.
 * GetIdOszto raises a per-table counter in ID_OSZTO and saves it. It then probes the target table
 * upward from the saved value until it finds an id no row uses. The translation methods load
 * Resource-<code>.json into the shared dictionary D, and the session keys "nyelv", "lang" and
 * "nyelv_valtas" decide when D is reloaded; N looks text up in D and, when the "fejleszt" setting
 * exists, records missing keys back into the file through SaveLang. The remaining methods build
 * fixed SelectListItem lists for dropdowns, most of them passing their labels through N.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Mvc.Rendering;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Elojegyzes.Bll;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using System.Security.Claims;
using Elojegyzes.Models;
using Microsoft.AspNetCore.Http;

namespace Elojegyzes
{
    public partial class AdminService
    {
        /// <summary>
        /// Returns -1 when the counter save does not report exactly one written entry, or when the
        /// names fail the pattern check. Example: stored counter 41 becomes 42; if rows 42 and 43
        /// already exist, 44 is returned while the stored counter stays at 42.
        /// </summary>
        public int GetIdOszto(string Table, string Column)
        {
            // Single throws when Table has no counter row or has more than one, so every table
            // handed in needs exactly one ID_OSZTO entry.
            var idOszto = db.ID_OSZTO.Single(t => t.TABLA == Table);
            int Id = (int)idOszto.ID + 1;
            idOszto.ID = Id;
            // SaveChanges returns the number of written entries, so any other pending change
            // tracked by db makes this differ from 1 and leads to -1.
            if (db.SaveChanges() == 1)
            {
                // Re-reads the counter after saving, so Id starts from the value actually stored.
                var id = db.ID_OSZTO.Where(t => t.TABLA == Table).Select(t => new Models.UserModel.Id_OsztoRec(t.TABLA, t.ID)).Single();
                if (id != null)
                {
                    Id = (int)id.Id_value;
                    // The loop ends only through a return; each pass tests whether Id is taken
                    // and, if it is, moves on to Id + 1.
                    while (true)
                    {
                        // The table name comparison ignores case because of ToUpper, so "history"
                        // also takes this branch.
                        if (Table.ToUpper() == "HISTORY")
                        {
                            try
                            {
                                // Single throws when no row has this id, and the catch treats any
                                // exception as "free", so Id is returned; a found row falls
                                // through to Id++.
                                db.HISTORY.Where(t => t.ID_HISTORY == Id).Select(t => new Models.UserModel.IdRec((int?)t.ID_HISTORY)).Single();
                                Id++;
                            }
                            catch (Exception)
                            {
                                return Id;
                            }
                        }
                        else if (Table.ToUpper() == "FOG_SZURES")
                        {
                            try
                            {
                                // Same probe as the HISTORY branch, against ID_FOG_SZURES.
                                db.FOG_SZURES.Where(t => t.ID_FOG_SZURES == Id).Select(t => new Models.UserModel.IdRec((int?)t.ID_FOG_SZURES)).Single();
                                Id++;
                            }
                            catch (Exception)
                            {
                                return Id;
                            }
                        }
                        else
                        {
                            // Other tables go through SQL text built by concatenation, so both
                            // names must be plain identifiers; Table may also contain dots, as in
                            // schema.table. A null Column becomes "" and fails the pattern, giving
                            // -1.
                            if (!Regex.IsMatch(Column ?? "", @"^[A-Za-z_][A-Za-z0-9_]*$") || !Regex.IsMatch(Table, @"^[A-Za-z_][A-Za-z0-9_.]*$"))
                                return -1;
                            GetNumberRec get_rec = GetSqlOne<GetNumberRec>("select " + Column + " as Ertek from " + Table + " where " + Column + " = " + Id.ToString().Replace(",", "."));
                            // Id counts as free only when no row came back and AltMessage is
                            // empty; otherwise the loop tries the next id.
                            if ((AltMessage == "") && (get_rec == null))
                                return Id;
                            Id++;
                        }
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Reloads D only when the session flag "nyelv_valtas" is "I"; otherwise it returns the D
        /// already held. The file is a JSON array of objects, and each property becomes one entry,
        /// e.g. [{"igen":"x"},{"nem":"y"}] gives two entries.
        /// </summary>
        public Dictionary<string, string> Nyelvek(HttpContext ses, string nyelv)
        {
            var check_lang = httpContextAccessor.HttpContext.Session.GetString("nyelv_valtas");
            if (httpContextAccessor.HttpContext.Session.GetString("nyelv_valtas") == "I")
            {
                try
                {
                    string language_code = nyelv;
                    // The relative path resolves against the process working directory; a missing
                    // file leaves D empty rather than unchanged.
                    if (System.IO.File.Exists("Resource-" + language_code + ".json"))
                    {
                        {
                            D = new Dictionary<string, string>();
                            foreach (JObject record in JArray.Parse(System.IO.File.ReadAllText("Resource-" + language_code + ".json")).Children<JObject>())
                            {
                                foreach (var property in record.Properties())
                                {
                                    var key = property.Name;
                                    var value_ = (string)property.Value;
                                    // Add throws on a duplicate key; the catch below logs it and
                                    // leaves D holding only the entries added before the
                                    // duplicate.
                                    D.Add(key, value_);
                                }
                            }
                        }
                    }
                    else
                    {
                        D = new Dictionary<string, string>();
                    }
                }
                catch (Exception e)
                {
                    // Logs the inner exception message when there is one, otherwise the outer
                    // message.
                    LogTableInsert("Nyelvek", "select", e.InnerException?.Message ?? e.Message, GetKezelo());
                }
            }
            // The flag is reset on every call, even when no reload happened, so later calls return
            // the cached D until something sets "I" again.
            httpContextAccessor.HttpContext.Session.SetString("nyelv_valtas", "N");
            return D;
        }

        /// <summary>
        /// Maps the text to itself so later lookups return it unchanged; Dictionary.Add throws if
        /// the key already exists or is null, and N calls this only after a lookup has missed.
        /// </summary>
        public void Nyelv_plusz(string szoveg)
        {
            D.Add(szoveg, szoveg);
        }

        /// <summary>
        /// Returns the "SSO_login" value of the "Fejleszt" configuration section, which is null
        /// when the setting is absent, but always "N" when the session "paramkod" is "12".
        /// </summary>
        public string Fejleszt(HttpContext ses)
        {
            string pub = config.GetSection("Fejleszt")["SSO_login"];
            if (ses.Session.GetString("paramkod") == "12")
            {
                pub = "N";
            }
            return pub;
        }

        /* N metódus elsődlegesen a nyelvek decoderre szolgál
        Másodlagos feladata, hogy a deploy során a propertykből kigyűjtse az összes, nem üreszsebe kerülő magyar szót */
        public string N(HttpContext ses, string szoveg)
        {
            // A null "fejleszt" setting means missing keys are only returned as they are; any
            // value, even an empty one, turns on recording of missing keys.
            string fejleszt = config.GetSection("Fejleszt")["fejleszt"];
            // The ses argument is replaced by the current context, so the value passed in is not
            // used.
            ses = httpContextAccessor.HttpContext;
            string language = ses.Session.GetString("nyelv");
            var lang = ses.Session.GetString("lang");
            // Without a "nyelv" session value no translation happens and the input comes back as
            // it is.
            if (language == null)
            {
                return szoveg;
            }
            // An empty or "{}" value forces a reload from the file named by "lang"; the result is
            // stored back under "nyelv" and then read again as a string.
            if (language == "" || language == "{}")
            {
                ses.Session.SetString("nyelv_valtas", "I");
                ses.Session.Set("nyelv", Nyelvek(ses, ses.Session.GetString("lang")));
                language = ses.Session.GetString("nyelv");
            }
            // D is filled from the session string only when empty; that string is a flat JSON
            // object such as {"igen":"x"}, not the array format of the resource files.
            if (D.Count == 0)
            {
                var HU = JsonConvert.DeserializeObject<Dictionary<string, string>>(language);

                D = HU;
            }
            try
            {
                // A missing key raises KeyNotFoundException, handled below; a null szoveg raises
                // ArgumentNullException, which is not caught here.
                var dummy = D[szoveg];
                return D[szoveg];
            }
            catch (KeyNotFoundException)
            {
                if (fejleszt == null)
                {
                    return szoveg;
                }
                else if (lang == "HU")
                {
                    Nyelv_plusz(szoveg);
                    SaveLang(lang, D);
                    ses.Session.SetString("nyelv_valtas", "I");
                    Nyelvek(ses, lang);
                    return szoveg;
                }
                else
                {
                    Nyelv_plusz(szoveg);
                    SaveLang(lang, D);
                    ses.Session.SetString("nyelv_valtas", "I");
                    Nyelvek(ses, lang);
                    return szoveg + "-";
                }
            }
        }

        /// <summary>
        /// Uses the current request context, for callers that have no HttpContext at hand.
        /// </summary>
        public string N(string szoveg)
        {
            return N(httpContextAccessor.HttpContext, szoveg);
        }

        /// <summary>
        /// Writes d as an array of one-property objects, the format Nyelvek, NyelvekEdit and Lang
        /// read back; {"a":"b","c":"d"} becomes [{"a":"b"},{"c":"d"}]. JsonConvert.ToString quotes
        /// and escapes each key and value.
        /// </summary>
        public void SaveLang(string language_code, Dictionary<string, string> d)
        {
            var replay = "[";
            var ii = 0;
            foreach (KeyValuePair<string, string> language_pair in d)
            {
                ii++;
                // A comma goes before every entry except the first, so an empty dictionary
                // produces "[]".
                if (ii != 1)
                {
                    replay += ",";
                }
                replay += "{" + JsonConvert.ToString(language_pair.Key) + ":" + JsonConvert.ToString(language_pair.Value) + "}";
            }
            replay += "]";
            // File.Delete does not throw when the file is absent, so the first save for a new
            // language code also works.
            System.IO.File.Delete("Resource-" + language_code + ".json");
            System.IO.File.WriteAllText("Resource-" + language_code + ".json", replay);
        }

        /// <summary>
        /// Turns the file entries into LangRecord items in file order; it reads the file directly
        /// and touches neither D nor the session.
        /// </summary>
        public List<LangRecord> GetLang(HttpContext ses, string lang)
        {
            var txtToServer = NyelvekEdit(ses, lang);
            var param = new List<LangRecord>();
            foreach (KeyValuePair<string, string> d in txtToServer)
            {
                param.AddRange(new List<LangRecord> { new LangRecord(d.Key, d.Value) });
            }
            return param;
        }

        /// <summary>
        /// Parses the same format as Nyelvek but into a new dictionary on each call, with no
        /// session check and no catch, so malformed JSON or a duplicate key reaches the caller; a
        /// missing file gives an empty dictionary.
        /// </summary>
        public Dictionary<string, string> NyelvekEdit(HttpContext ses, string nyelv)
        {
            var emptyDictionary = new Dictionary<string, string>();
            string language_code = nyelv;
            if (System.IO.File.Exists("Resource-" + language_code + ".json"))
            {
                foreach (JObject record in JArray.Parse(System.IO.File.ReadAllText("Resource-" + language_code + ".json")).Children<JObject>())
                {
                    foreach (var property in record.Properties())
                    {
                        var key = property.Name;
                        var value_ = (string)property.Value;
                        emptyDictionary.Add(key, value_);
                    }
                }
            }
            return emptyDictionary;
        }

        /// <summary>
        /// Each property name becomes the item Value and its string value the Text; the shared
        /// Language field is replaced on every successful read, and null is returned when
        /// Language.json is missing.
        /// </summary>
        public List<SelectListItem> Lang()
        {
            if (System.IO.File.Exists("Language.json"))
            {
                Language = new List<SelectListItem>();
                foreach (JObject record in JArray.Parse(System.IO.File.ReadAllText("Language.json")).Children<JObject>())
                {
                    foreach (var property in record.Properties())
                    {
                        Language.Add(new SelectListItem() { Value = property.Name, Text = (string)property.Value });
                    }
                }
                return Language;
            }
            return null;
        }

        /// <summary>
        /// Null, empty and whitespace-only input become ""; any other input comes back unchanged,
        /// surrounding spaces included.
        /// </summary>
        public string CheckString(string szoveg)
        {
            if (!string.IsNullOrWhiteSpace(szoveg))
            {
                return szoveg;
            }
            return "";
        }

        /// <summary>
        /// Codes "N" and "I" with labels translated through N; each label lookup may add a key when
        /// the development setting is on.
        /// </summary>
        public List<SelectListItem> Igen()
        {
            return new List<SelectListItem>() {
              new SelectListItem() { Value = "N", Text = N("nem") },
              new SelectListItem() { Value = "I", Text = N("igen") }
            };
        }

        /// <summary>
        /// Three-way choice with "M" listed first, before "I" and "N".
        /// </summary>
        public List<SelectListItem> Mindegy_I_N()
        {
            return new List<SelectListItem>{
                new SelectListItem { Value = "M", Text = N("Mindegy") },
                new SelectListItem { Value = "I", Text = N("igen") },
                new SelectListItem { Value = "N", Text = N("nem") }
            };
        }

        /// <summary>
        /// Same three codes in another order; the "M" label is a literal and is not passed through
        /// N.
        /// </summary>
        public List<SelectListItem> Igen_Mindegy_N()
        {
            return new List<SelectListItem>{
                new SelectListItem { Value = "I", Text = N("igen") },
                new SelectListItem { Value = "M", Text = "Mindegy" },
                new SelectListItem { Value = "N", Text = N("nem") }
            };
        }

        /// <summary>
        /// Two codes, "I" and "S", each with a translated label.
        /// </summary>
        public List<SelectListItem> DDkepzettseg()
        {
            return new List<SelectListItem>()
            {
                new SelectListItem { Value = "I", Text = N("iskolai") },
                new SelectListItem { Value = "S", Text = N("szakmai") }
            };
        }

        /// <summary>
        /// Codes "N" and "S"; their label keys are shared with DDElojegyzvaltas.
        /// </summary>
        public List<SelectListItem> DDElojegyzTipus()
        {
            return new List<SelectListItem>()
            {
                new SelectListItem { Value = "N", Text = N("normal") },
                new SelectListItem { Value = "S", Text = N("specialis") }
            };
        }

        /// <summary>
        /// The first entry has an empty value, so the form can post "" for no choice; the other
        /// single-character codes, including "*", are separate values.
        /// </summary>
        public List<SelectListItem> DDElojegyzvaltas()
        {
            return new List<SelectListItem>()
            {
               new SelectListItem() { Value = "", Text = N("ures_adat") },
                new SelectListItem { Value = "A", Text = N("akut") },
                new SelectListItem { Value = "N", Text = N("normal") },
                new SelectListItem { Value = "F", Text = N("felfuggesztett") },
                new SelectListItem { Value = "M", Text = N("megerkezett") },
                new SelectListItem { Value = "S", Text = N("specialis") },
                new SelectListItem { Value = "*", Text = N("specialis_megerkezett") },
            };
        }

        /// <summary>
        /// Values are action keys, with "1" paired with the prompt entry at the top.
        /// </summary>
        public List<SelectListItem> DDNyszerk()
        {
            return new List<SelectListItem>()
            {
                new SelectListItem { Value = "1", Text = N("Válasszon") },
                new SelectListItem { Value = "ujsorele", Text = N("Új adat a sor (elé)") },
                new SelectListItem { Value = "ujsorutan", Text = N("Új adat a sor (után)") },
                new SelectListItem { Value = "Szerk", Text = N("Adott tag módosítása") },
                new SelectListItem { Value = "NewLine", Text = N("Sor beillesztés") },
                new SelectListItem { Value = "Torol", Text = N("Adat törlés") },
                new SelectListItem { Value = "Torols", Text = N("Sor törlés") },
                new SelectListItem { Value = "Doboz", Text = N("Box") }
            };
        }

        /// <summary>
        /// Values are complete CSS declarations, usable directly as a style string.
        /// </summary>
        public List<SelectListItem> DDParagraph()
        {
            return new List<SelectListItem>()
            {
                new SelectListItem { Value = "text-align:left", Text = N("Balrazárt") },
                new SelectListItem { Value = "text-align:right", Text = N("Jobbrazárt") },
                new SelectListItem { Value = "text-align:center", Text = N("Középre") },
                new SelectListItem { Value = "text-align:justify", Text = N("Sorkizárt") }
            };
        }

        public List<SelectListItem> DDOrvAzonTip()
        {
            return new List<SelectListItem>()
            {
                new SelectListItem() { Value = "", Text = N("ures_adat") },
                new SelectListItem { Value = "1", Text = N("orvos_fogorvos") },
                new SelectListItem { Value = "2", Text = N("gyogyszeresz") },
                new SelectListItem { Value = "3", Text = N("klinikai_eu_dolgozo") },
                new SelectListItem { Value = "4", Text = N("szakdolgozo") }
            };
        }

        /// <summary>
        /// Seventeen sizes from 8 to 40 in steps of 2; labels are the numbers themselves and are
        /// not translated.
        /// </summary>
        public List<SelectListItem> DDFontsize()
        {
            return new List<SelectListItem>()
            {
                new SelectListItem { Value = "8", Text = "8" },
                new SelectListItem { Value = "10", Text = "10" },
                new SelectListItem { Value = "12", Text = "12" },
                new SelectListItem { Value = "14", Text = "14" },
                new SelectListItem { Value = "16", Text = "16" },
                new SelectListItem { Value = "18", Text = "18" },
                new SelectListItem { Value = "20", Text = "20" },
                new SelectListItem { Value = "22", Text = "22" },
                new SelectListItem { Value = "24", Text = "24" },
                new SelectListItem { Value = "26", Text = "26" },
                new SelectListItem { Value = "28", Text = "28" },
                new SelectListItem { Value = "30", Text = "30" },
                new SelectListItem { Value = "32", Text = "32" },
                new SelectListItem { Value = "34", Text = "34" },
                new SelectListItem { Value = "36", Text = "36" },
                new SelectListItem { Value = "38", Text = "38" },
                new SelectListItem { Value = "40", Text = "40" }
            };
        }

        /// <summary>
        /// Values are font-family names; only "Trebuchet MS" has a shorter label than its value.
        /// </summary>
        public List<SelectListItem> DDFontfamily()
        {
            return new List<SelectListItem>()
            {
                new SelectListItem { Value = "Calibri", Text = "Calibri" },
                new SelectListItem { Value = "Arial", Text = "Arial" },
                new SelectListItem { Value = "Arial Black", Text = "Arial Black" },
                new SelectListItem { Value = "Verdana", Text = "Verdana" },
                new SelectListItem { Value = "Tahoma", Text = "Tahoma" },
                new SelectListItem { Value = "Trebuchet MS", Text = "Trebuchet" },
                new SelectListItem { Value = "Impact", Text = "Impact" },
                new SelectListItem { Value = "Gill Sans", Text = "Gill Sans" },
                new SelectListItem { Value = "Times New Roman", Text = "Times New Roman" },
                new SelectListItem { Value = "Georgia", Text = "Georgia" },
                new SelectListItem { Value = "Palatino", Text = "Palatino" },
                new SelectListItem { Value = "Baskerville", Text = "Baskerville" },
                new SelectListItem { Value = "Courier", Text = "Courier" },
                new SelectListItem { Value = "Lucida", Text = "Lucida" },
                new SelectListItem { Value = "Monaco", Text = "Monaco" },
                new SelectListItem { Value = "Bradley Hand", Text = "Bradley Hand" },
                new SelectListItem { Value = "Comic Sans MS", Text = "Comic Sans MS" }
            };
        }


        /// <summary>
        /// Codes "I" and "N" with translated labels.
        /// </summary>
        public List<SelectListItem> DDVanNincs()
        {
            return new List<SelectListItem>()
            {
               new SelectListItem() { Value = "I", Text = N("Van") },
               new SelectListItem() { Value = "N", Text = N("Nincs") }
            };
        }

        /// <summary>
        /// Codes "0" and "1" choosing between two identifier kinds, with translated labels.
        /// </summary>
        public List<SelectListItem> DDFeszAzonositoValaszt()
        {
            return new List<SelectListItem>()
            {
               new SelectListItem() { Value = "0", Text = N("Törzsszám") },
               new SelectListItem() { Value = "1", Text = N("Pályázószám") }
            };
        }

        /// <summary>
        /// Codes "N" and "I" with translated labels.
        /// </summary>
        public List<SelectListItem> DDKatona()
        {
            return new List<SelectListItem>()
            {
               new SelectListItem() { Value = "N", Text = N("Nem volt") },
               new SelectListItem() { Value = "I", Text = N("Volt katona") }
            };
        }

        /// <summary>
        /// Three codes "N", "E" and "O", each with a translated label.
        /// </summary>
        public List<SelectListItem> DDBizalmas()
        {
            return new List<SelectListItem>()
            {
               new SelectListItem() { Value = "N", Text = N("Nem bizalmas") },
               new SelectListItem() { Value = "E", Text = N("Egységre bizalmas") },
               new SelectListItem() { Value = "O", Text = N("Orvosra bizalmas") }
            };
        }

        /// <summary>
        /// Numeric codes "1" and "2" with translated labels.
        /// </summary>
        public List<SelectListItem> DDneme()
        {
            return new List<SelectListItem>()
            {
               new SelectListItem() { Value = "1", Text = N("Férfi") },
               new SelectListItem() { Value = "2", Text = N("Nő") }
            };
        }
    }
}
