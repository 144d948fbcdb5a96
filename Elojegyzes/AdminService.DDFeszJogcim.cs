/*
 * Builds the option lists that views use for dropdowns, mostly as SelectListItem lists. Most
 * methods run the same sequence: query one table of the shared db context, keep rows whose flag
 * marks them current (ARCHIV == "N" or ERVENYES == "I"), project them into a small record, copy
 * each record into a SelectListItem, and often insert a blank first entry whose text comes from
 * N("ures_adat"). Other methods return fixed lists, some with texts passed through N. One async
 * method reads its options from a web service obtained via GetDorlenixClient and logs failures
 * with LogTableInsert instead of throwing. The methods do not depend on each other or on any call
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace Elojegyzes
{
    public partial class AdminService
    {
        #region SettikSves DropDown listk gyrtsa
        /// <summary>
        /// Returns the valid rows of FE_V_JELLEG (ERVENYES == "I") whose FI_KOD equals kod. If kod
        /// matches no row, the result holds only the blank entry.
        /// </summary>
        public List<SelectListItem> DDv_jelleg_kod(String kod)
        {
            List<SelectListItem> list = new List<SelectListItem>();

            // ToList runs the query before the loop, so the loop indexes an in-memory list.
            var ddv_tipusok = db.FE_V_JELLEG
                    .Where(j => j.ERVENYES == "I" && j.FI_KOD == kod)
                    .Select(j => new Models.Fesz.Fe_v_jelleg_tip
                    {
                        KOD = j.JELLEG_KOD,
                        NEV = j.NEV,
                        ERVENYES = j.ERVENYES
                    }).ToList();

            for (int i = 0; i < ddv_tipusok.Count; i++)
            {
                // Any comma in the key's text becomes a dot, so a key rendered as "1,5" is posted
                // back as "1.5".
                list.Add(new SelectListItem() { Value = ddv_tipusok[i].KOD.ToString().Replace(",", "."), Text = ddv_tipusok[i].NEV });
            }
            // The blank entry is inserted at index 0 after the loop, so it comes first however
            // many rows were found. Its empty Value lets a form post "no selection".
            list.Insert(0, new SelectListItem() { Value = "", Text = N("ures_adat") });

            return list;
        }

        /// <summary>
        /// Returns non-archived rows of FE_LEGZESFUNKCIO, keyed by ID_LEGZESFUNKCIO with the same
        /// comma-to-dot rewrite as the list above.
        /// </summary>
        public List<SelectListItem> DDv_legzesfunkcio()
        {
            List<SelectListItem> list = new List<SelectListItem>();

            var ddv_funkcio = db.FE_LEGZESFUNKCIO
                    .Where(f => f.ARCHIV == "N")
                    .Select(f => new Models.Fesz.DD_legzesfunkcio(f.ID_LEGZESFUNKCIO, f.MEGNEV)).ToList();

            for (int i = 0; i < ddv_funkcio.Count; i++)
            {
                list.Add(new SelectListItem() { Value = ddv_funkcio[i].ID_LEGZESFUNKCIO.ToString().Replace(",", "."), Text = ddv_funkcio[i].MEGNEV });
            }
            list.Insert(0, new SelectListItem() { Value = "", Text = N("ures_adat") });

            return list;
        }

        /// <summary>
        /// Returns non-archived rows of OLTASOK_ELLEN. The record also carries ARCHIV and kod, but
        /// only Id_ellen and Megnev reach the SelectListItem.
        /// </summary>
        public List<SelectListItem> DDv_OltasEllen()
        {
            List<SelectListItem> list = new List<SelectListItem>();

            var ddv_oe = db.OLTASOK_ELLEN
                .Where(o => o.ARCHIV == "N")
                .Select(o => new Models.Fesz.OltasokEllenRec(o.ID_ELLEN, o.MEGNEV, o.ARCHIV, o.kod)).ToList();


            for (int i = 0; i < ddv_oe.Count; i++)
            {
                list.Add(new SelectListItem() { Value = ddv_oe[i].Id_ellen.ToString().Replace(",", "."), Text = ddv_oe[i].Megnev });
            }
            list.Insert(0, new SelectListItem() { Value = "", Text = N("ures_adat") });

            return list;
        }
        /// <summary>
        /// Lists every AFA row with no filter. ID_AFA is passed as both constructor arguments, and
        /// Ertek and Ertek2 feed Value and Text.
        /// </summary>
        public List<SelectListItem> DD_Afa()
        {
            List<SelectListItem> list = new List<SelectListItem>();


            var ddv_afa = db.AFA
                .Select(o => new Models.GetString2Rec(o.ID_AFA, o.ID_AFA)).ToList();

            for (int i = 0; i < ddv_afa.Count; i++)
            {
                list.Add(new SelectListItem() { Value = ddv_afa[i].Ertek, Text = ddv_afa[i].Ertek2 });
            }
            list.Insert(0, new SelectListItem() { Value = "", Text = N("ures_adat") });

            return list;
        }

        /// <summary>
        /// Returns records instead of SelectListItems, so each entry keeps SZAZALEK next to ID_AFA
        /// for callers that need the rate.
        /// </summary>
        public List<Models.GetNSSRec> DD_AfaSzazalek()
        {
            List<Models.GetNSSRec> values = db.AFA
                .Select(o => new Models.GetNSSRec(o.SZAZALEK, o.ID_AFA, o.ID_AFA)).ToList();

            // The blank first record uses rate 0m and an empty key, matching the blank entries of
            // the SelectListItem lists.
            values.Insert(0, new Models.GetNSSRec(0m, "", N("ures_adat")));
            return values;

        }

        /// <summary>
        /// Builds a fixed list by inserting each item at index 0 in reverse. The final order is "
        /// ", I., II., … XI., because each insert pushes the earlier ones down.
        /// </summary>
        public List<SelectListItem> DD_DioptriaKozel()
        {
            List<SelectListItem> list = new List<SelectListItem>();

            list.Insert(0, new SelectListItem() { Value = "XI.", Text = "XI." });
            list.Insert(0, new SelectListItem() { Value = "X.", Text = "X." });
            list.Insert(0, new SelectListItem() { Value = "IX.", Text = "IX." });
            list.Insert(0, new SelectListItem() { Value = "VIII.", Text = "VIII." });
            list.Insert(0, new SelectListItem() { Value = "VII.", Text = "VII." });
            list.Insert(0, new SelectListItem() { Value = "VI.", Text = "VI." });
            list.Insert(0, new SelectListItem() { Value = "V.", Text = "V." });
            list.Insert(0, new SelectListItem() { Value = "IV.", Text = "IV." });
            list.Insert(0, new SelectListItem() { Value = "III.", Text = "III." });
            list.Insert(0, new SelectListItem() { Value = "II.", Text = "II." });
            list.Insert(0, new SelectListItem() { Value = "I.", Text = "I." });
            // This blank entry is a single space, not an empty string, so choosing it posts " "
            // rather than "".
            list.Insert(0, new SelectListItem() { Value = " ", Text = " " });
            return list;
        }

        /// <summary>
        /// Lists non-archived FE_SZEM_KODTABLA codes, using KOD as both value and text.
        /// </summary>
        public List<SelectListItem> DD_Dioptria()
        {
            List<SelectListItem> list = new List<SelectListItem>();


            var ddv_dio = db.FE_SZEM_KODTABLA
               .Where(x => x.ARCHIV == "N")
               .Select(x => new Models.FeszSzemRec { Kod = x.KOD }).ToList();

            for (int i = 0; i < ddv_dio.Count; i++)
            {
                list.Add(new SelectListItem() { Value = ddv_dio[i].Kod, Text = ddv_dio[i].Kod });
            }
            // As in the fixed list above, the blank entry is a single space.
            list.Insert(0, new SelectListItem() { Value = " ", Text = " " });
            return list;

        }

        /// <summary>
        /// Keeps only rows with FELVETEL == "M" that are not archived, ordered by ID_DIAGTIP. No
        /// blank entry is added, so an empty result gives an empty list.
        /// </summary>
        public List<SelectListItem> DD_diagtipJaro()
        {
            List<SelectListItem> list = new List<SelectListItem>();

            var values = db._DIAGTIP.Where(d => d.FELVETEL == "M" && d.ARCHIV == "N").OrderBy(d => d.ID_DIAGTIP)
                .Select(d => new Models.DiagtipRec(d.ID_DIAGTIP, d.DIAGTIPNEV)).ToList();

            for (int i = 0; i < values.Count; i++)
            {
                list.Add(new SelectListItem() { Value = values[i].ID_DIAGTIP, Text = values[i].DIAGTIPNEV });
            }
            return list;

        }
        /// <summary>
        /// Lists non-archived BEAV_JELLEG rows with no explicit ordering and no blank entry.
        /// </summary>
        public List<SelectListItem> DD_beavatktipJaro()
        {
            List<SelectListItem> list = new List<SelectListItem>();

            var values = db.BEAV_JELLEG.Where(b => b.ARCHIV == "N").
                Select(b => new Models.BeavtipRec(b.KOD, b.MEGNEV)).ToList();

            for (int i = 0; i < values.Count; i++)
            {
                list.Add(new SelectListItem() { Value = values[i].KOD, Text = values[i].MEGNEV });
            }

            return list;
        }

        /// <summary>
        /// Fetches the options from the web service instead of the database. Any failure is logged
        /// and still yields a list holding only the blank entry.
        /// </summary>
        public async Task<List<SelectListItem>> DD_SzolgaltatasJegyzekAsync()
        {
            List<SelectListItem> list = new List<SelectListItem>();
            try
            {
                var afaWebServ = await this.GetDorlenixClient().torzs_afaAsync();
                // A non-null response with statusz 0 and a non-null result counts as success.
                // Anything else goes to the else branch.
                if (afaWebServ != null && afaWebServ.statusz == 0 && afaWebServ.result != null)
                {
                    // result is cast to List<wstr_afa>. If it holds another type, the cast throws
                    // and the catch below logs the exception.
                    foreach (var afa in (List<Elojegyzes.Data.Dorlenix.Proforma.wstr_afa>)afaWebServ.result)
                    {
                        // Text joins the percentage and the category, so szazalek 5 with jelleg
                        // "X" shows as "5 - X".
                        list.Add(new SelectListItem() { Value = afa.id.ToString(), Text = $"{afa.szazalek} - {afa.jelleg}" });
                    }
                }
                else
                {
                    // The service's own hibauzenet is logged when present. A fixed message is used
                    // when the response is null or carries no message.
                    string errorMsg = afaWebServ?.hibauzenet ?? "A szolgáltatás nem adott vissza adatot.";
                    LogTableInsert("DD_SzolgaltatasJegyzekAsync", "webservice_call", errorMsg, this.GetKezelo());
                }
            }
            catch (Exception ex)
            {
                // The inner exception's message is preferred, because it usually names the
                // underlying cause of a wrapped error.
                LogTableInsert("DD_SzolgaltatasJegyzekAsync", "exception", ex.InnerException?.Message ?? ex.Message, this.GetKezelo());
            }
            // Inserted after the try/catch, so the blank entry is first on both the success and
            // the failure paths.
            list.Insert(0, new SelectListItem() { Value = "", Text = N("ures_adat") });
            return list;
        }

        /// <summary>
        /// Lists non-archived TEAOR rows through BeavtipRec, with text shown as "KOD - MEGNEV" so
        /// the code stays visible.
        /// </summary>
        public List<SelectListItem> DD_Teaor()
        {
            List<SelectListItem> list = new List<SelectListItem>();

            var teaorValues = db.TEAOR.Where(t => t.ARCHIV == "N").
            Select(t => new Models.BeavtipRec(t.KOD, t.MEGNEV)).ToList();

            for (int i = 0; i < teaorValues.Count; i++)
            {
                list.Add(new SelectListItem() { Value = teaorValues[i].KOD, Text = teaorValues[i].KOD + " - " + teaorValues[i].MEGNEV });
            }
            list.Insert(0, new SelectListItem() { Value = "", Text = N("ures_adat") });
            return list;
        }

        /// <summary>
        /// Lists non-archived _FEOR rows as "ID_FEOR - FOGLALKOZAS". No blank entry is added.
        /// </summary>
        public List<SelectListItem> DD_Feor()
        {
            List<SelectListItem> list = new List<SelectListItem>();

            var feorValues = db._FEOR.Where(f => f.ARCHIV == "N").
                Select(f => new Models.FeorRec(f.ID_FEOR, f.FOGLALKOZAS)).ToList();

            for (int i = 0; i < feorValues.Count; i++)
            {
                list.Add(new SelectListItem() { Value = feorValues[i].ID_FEOR, Text = feorValues[i].ID_FEOR + " - " + feorValues[i].FOGLALKOZAS });
            }

            return list;
        }

        /// <summary>
        /// Fixed list of the letters A to D. The texts are used as given, without N.
        /// </summary>
        public List<SelectListItem> DD_FeszOszt()
        {
            List<SelectListItem> list = new List<SelectListItem>
            {
                new SelectListItem() { Value = "A", Text = "A" },
                new SelectListItem() { Value = "B", Text = "B" },
                new SelectListItem() { Value = "C", Text = "C" },
                new SelectListItem() { Value = "D", Text = "D" }
            };
            return list;
        }
        /// <summary>
        /// Lists non-archived FE_AGAZAT rows as "ID_AGAZAT - MEGNEV", with no blank entry.
        /// </summary>
        public List<SelectListItem> DD_FeAgazat()
        {
            List<SelectListItem> list = new List<SelectListItem>();

            var FeAgazatValues = db.FE_AGAZAT.Where(a => a.ARCHIV == "N").
                Select(a => new Models.FeAgazatRec(a.ID_AGAZAT, a.MEGNEV)).ToList();

            for (int i = 0; i < FeAgazatValues.Count; i++)
            {
                list.Add(new SelectListItem() { Value = FeAgazatValues[i].ID_AGAZAT, Text = FeAgazatValues[i].ID_AGAZAT + " - " + FeAgazatValues[i].MEGNEV });
            }
            return list;
        }

        /// <summary>
        /// Fixed list with single-letter values M, S and T. Only the texts go through N.
        /// </summary>
        public List<SelectListItem> DD_TelepJelleg()
        {
            List<SelectListItem> list = new List<SelectListItem>
            {
                new SelectListItem() { Value = "M", Text = N("Központ") },
                new SelectListItem() { Value = "S", Text = N("Számlázási cím") },
                new SelectListItem() { Value = "T", Text = N("Telephely") }
            };
            return list;
        }

        /// <summary>
        /// Lists FE_VEDOFELSZ_TIPUS rows with ERVENYES == "I". The key is converted with ToString
        /// and has no comma rewrite.
        /// </summary>
        public List<SelectListItem> DD_VedFelszTipus()
        {
            List<SelectListItem> list = new List<SelectListItem>();
            var vedFelszValues = db.FE_VEDOFELSZ_TIPUS.Where(v => v.ERVENYES == "I").
                Select(v => new Models.VedoFelszTipRec(v.ID_VED_FELSZ_TIP, v.NEV)).ToList();

            for (int i = 0; i < vedFelszValues.Count; i++)
            {
                list.Add(new SelectListItem() { Value = vedFelszValues[i].ID_VED_FELSZ_TIP.ToString(), Text = vedFelszValues[i].NEV });
            }
            return list;
        }

        /// <summary>
        /// Fixed list with the values N, B and A. Stored or compared values must match these exact
        /// letters.
        /// </summary>
        public List<SelectListItem> DD_OepKodokBizalmas()
        {
            List<SelectListItem> list = new List<SelectListItem>
            {
                new SelectListItem() { Value = "N", Text = N("Nem bizalmas") },
                new SelectListItem() { Value = "B", Text = N("Csak a kezelő osztály nézheti meg") },
                new SelectListItem() { Value = "A", Text = N("Csak a kezelőorvos nézheti meg") }
            };
            return list;
        }

        /// <summary>
        /// The values mix a single letter with words containing underscores, so consumers must
        /// compare against these exact strings.
        /// </summary>
        public List<SelectListItem> DD_Jogcim()
        {
            List<SelectListItem> list = new List<SelectListItem>
            {
                new SelectListItem() { Value = "M", Text = N("Mindegy") },
                new SelectListItem() { Value = "Nem_támogatott", Text = N("Nem támogatott") },
                new SelectListItem() { Value = "Normatív", Text = N("Normatív") },
                new SelectListItem() { Value = "Eü_emelt", Text = N("Eü emelt") },
                new SelectListItem() { Value = "Eü_kiemelt", Text = N("Eü kiemelt") }
            };
            return list;
        }

        /// <summary>
        /// Fixed list whose values are the strings "1", "E" and "7", not numbers.
        /// </summary>
        public List<SelectListItem> DD_SzakorvJogcim()
        {
            List<SelectListItem> list = new List<SelectListItem>
            {
                new SelectListItem() { Value = "1", Text = N("Normatív") },
                new SelectListItem() { Value = "E", Text = N("Egyedi tám") },
                new SelectListItem() { Value = "7", Text = N("Teljes ár") }
            };
            return list;
        }
    
        /// <summary>
        /// Fixed list of string codes "1" to "8", plus the two-character values "35" and "36".
        /// </summary>
        public List<SelectListItem> DD_GYJogcim()
        {
            List<SelectListItem> list = new List<SelectListItem>
            {
                new SelectListItem() { Value = "1", Text = N("Normatív") },
                new SelectListItem() { Value = "2", Text = N("HM") },
                new SelectListItem() { Value = "3", Text = N("közgyógy (KGY)") },
                new SelectListItem() { Value = "4", Text = N("Üzemi baleset") },
                new SelectListItem() { Value = "5", Text = N("Eü emelt") },
                new SelectListItem() { Value = "6", Text = N("Eü kiemelt") },
                new SelectListItem() { Value = "7", Text = N("Teljes ár") },
                new SelectListItem() { Value = "8", Text = N("Egyedi tám.") },
                new SelectListItem() { Value = "35", Text = N("KGY+Eü emelt")},
                new SelectListItem() { Value = "36", Text = N("KGY+Eü kiemelt") }
            };
            return list;
        }

        /// <summary>
        /// Fixed list whose texts are used as given, without N.
        /// </summary>
        public List<SelectListItem> DD_VenyirTipus()
        {
            List<SelectListItem> list = new List<SelectListItem>
            {
                new SelectListItem() { Value = "1", Text = "normal" },
                new SelectListItem() { Value = "2", Text = "Pro familia" },
                new SelectListItem() { Value = "3", Text = "Statim/Normál" },
                new SelectListItem() { Value = "4", Text = "Statim/Pro familia" }
            };
            return list;
        }
        #endregion
    }
}
