/*
 * Builds an HTML page for one HISTORY record and serves a few lookup and save operations, all
 * through the shared Db context and the As helper. GetAmblap reads the record's unit and arrival
 * time and loads a body, header and footer template for them. It then fills the {bnokod} and
 * {beavkod} placeholders from the diagnosis and procedure lists. Document text from GetDoksiAmblap
 * is then spliced into the table that holds {doksi}, using KonvertalContent and
 * KonvertalDivekbolTablak. GetBizalmas separately decides from the record's BIZALMAS flag, unit
 * and doctor whether the record may be shown. Database errors are logged through As.LogTableInsert
 * and turned into null, empty or message results instead of being thrown.
 */
using HtmlAgilityPack;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.Metrics;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Text.RegularExpressions;

namespace Elojegyzes
{
    public partial class FESZService
    {
        /// <summary>
        /// Returns "N" when the visit may be viewed, otherwise the refusal text to show. If no row
        /// matches, bizalmas is not "A", "B" or "E", so "N" is returned. If the lookup throws, access is refused.
        /// </summary>
        public string GetBizalmas(decimal history, decimal kezelo, int egyseg_alap)
        {
            // These defaults only survive if the query throws, and then the catch returns first;
            // when no row matches, the assignments below copy the default tuple, so bizalmas
            // becomes null rather than "".
            decimal fi_egyseg = 0;
            string bizalmas = "";
            decimal kezeloID = 0;
            try
            {
                (decimal FI_EGYSEG, DateTime ERKEZESIDO, string BIZALMAS, decimal KEZELOORVOS)
                    = Db.HISTORY
                        .Where(h => h.ID_HISTORY == history)
                        .Select(h => new ValueTuple<decimal, DateTime, string, decimal>(
                            h.FI_EGYSEG,
                            h.ERKEZESIDO,
                            h.BIZALMAS ?? "",
                            h.FI_KEZELOORVOS ?? 0))
                        .FirstOrDefault();

                fi_egyseg = FI_EGYSEG;
                bizalmas = BIZALMAS;
                kezeloID = KEZELOORVOS;

               

            }
            catch (Exception e)
            {
                As.LogTableInsert("FormsSelectLoad_Amblap", "select", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
                return "Bizalmas információ, csak az eredeti egységen tekinthető meg!";
            }

            // "B" and "E" are unit-bound: e.g. fi_egyseg 5 with egyseg_alap 7 is refused, and
            // fi_egyseg 7 falls through to "N".
            if (bizalmas == "B" || bizalmas == "E")
            {
                if (fi_egyseg != egyseg_alap)
                {
                    return "Bizalmas információ, csak az eredeti egységen tekinthető meg!";
                }


            }
            // For "A", the record's treating doctor decides when one is set: e.g. kezeloID 12 with
            // kezelo 12 gives "N", and kezelo 9 gives the doctor refusal. With no doctor (0), the
            // unit rule applies as for "B" and "E".
            if (bizalmas == "A")
            {
               if (kezeloID == decimal.Zero && fi_egyseg != egyseg_alap)
                    {
                        return "Bizalmas információ, csak az eredeti egységen tekinthető meg!";
                    }
                else if(kezeloID != decimal.Zero && kezeloID != kezelo)
                    {
                        return "Bizalmas információ, csak az eredeti orvos tekintheti meg!";
                    }
                    
                
            }
            return "N";

        }


        public string GetAmblap(decimal history, decimal kezelo, int egyseg_alap)
        {
            decimal fi_egyseg = 0;
            // If the query throws, unit 0 and the current time are used for the template lookups.
            // If no row matches, the default tuple is copied instead, giving unit 0 and
            // DateTime.MinValue.
            DateTime erkezesido = DateTime.Now;
            string body, content, header, footer, doksi;
            try
            {
                (decimal FI_EGYSEG, DateTime ERKEZESIDO)
                = Db.HISTORY
                    .Where(h => h.ID_HISTORY == history)
                    .Select(h => new ValueTuple<decimal, DateTime>(h.FI_EGYSEG, h.ERKEZESIDO))
                    .FirstOrDefault();

                fi_egyseg = FI_EGYSEG;

                erkezesido = ERKEZESIDO;
            }
            catch (Exception e)
            {
                As.LogTableInsert("FormsSelectLoad_Amblap", "select", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
            }

            body = "";
            content = "";
            header = "";
            footer = "";
            doksi = "";
            // Tarolo.AlapHtml is the page skeleton; its {{bodycontent}} placeholder receives the
            // filled content below.
            body = Tarolo.AlapHtml;

            try
            {
                // If a template lookup throws, its part stays "" and the page is still built from
                // the remaining parts.
                content = As.FormsSelectLoad("Amblap", fi_egyseg, erkezesido);
                As.LogTableInsert("FormsSelectLoad", "szoveg", (content == null ? "nincs adat" : content), kezelo);
            }
            catch (Exception e)
            {
                As.LogTableInsert("FormsSelectLoad_Amblap", "select", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
            }
            try
            {
                // The appended "</div>" is added to whatever header text comes back, so the header
                // is never null and is at least "</div>".
                header = As.FormsSelectLoad("Amblapfejlec", fi_egyseg, erkezesido) + "</div>";
                As.LogTableInsert("FormsSelectLoad", "header", (header == null ? "nincs adat" : header), kezelo);

            }
            catch (Exception e)
            {
                As.LogTableInsert("FormsSelectLoad_Amblapfejlec", "select", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
            }
            try
            {
                footer = As.FormsSelectLoad("Amblaplablec", fi_egyseg, erkezesido);
                As.LogTableInsert("FormsSelectLoad", "footer", (footer == null ? "nincs adat" : footer), kezelo);
            }
            catch (Exception e)
            {
                As.LogTableInsert("FormsSelectLoad_Amblaplablec", "select", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
            }
            string tmps="";
            // Each diagnosis becomes its own div of code and Latin text; with no diagnoses the
            // placeholder is simply removed.
            if (content.IndexOf("{bnokod}") > -1)
            {
                List<DiagnSzoveg> dog = GetDiagnSzoveg(history, kezelo);
                for (int i = 0; i < dog.Count; i++)
                {
                    tmps += "<div>" + dog[i].Bnokod + " " + dog[i].Latin + "</div>";
                }

                if (tmps != "")
                    content = content.Replace("{bnokod}", tmps);
                else
                    content = content.Replace("{bnokod}", "");

            }
            else
                content = content.Replace("{bnokod}", "");
            
            tmps = "";
            // Each procedure becomes a div of code, quantity and name, e.g. "<div>X123 2
            // name</div>"; an empty list removes the placeholder.
            if (content.IndexOf("{beavkod}") > -1)
            {
                List<BeavSzoveg> dog = GetBeavSzoveg(history, kezelo);
                for (int i = 0; i < dog.Count; i++)
                {
                    tmps += "<div>" + dog[i].Beavkod + " " + dog[i].Menny.ToString() + " " + dog[i].Beavnev + "</div>";
                }

                if (tmps != "")
                    content = content.Replace("{beavkod}", tmps);
                else
                    content = content.Replace("{beavkod}", "");


            }
            else
                content = content.Replace("{beavkod}", "");

            doksi = GetDoksiAmblap(history, kezelo);
            // Line breaks are removed before parsing so that only the markup decides how the text
            // is split into divs.
            doksi = Regex.Replace(doksi, "\\r\\n|\\n|\\r", "");
            doksi = HtmlConverter.ReplaceBrWithDiv(doksi);

            // With no document text, {doksi} is left in the content as it is; otherwise the
            // content is cut around the table that holds the tag, and that table is repeated once
            // per div.
            if (doksi != "")
            {
                GetS4Rec ret = KonvertalContent(content, "{doksi}");
                content = ret.Ertek1 + KonvertalDivekbolTablak(doksi, ret) + ret.Ertek2;
            }
            body = body.Replace("{{bodycontent}}", content);

            // The header placeholder is only cleared here; the header text itself is put in front
            // of the whole body on the next line.
            if (body.IndexOf("{{headercontent}}") > 0)
                body = body.Replace("{{headercontent}}", "");
            body = header + body;
            body = body + footer;

            // Every "333px;" in the assembled page, template parts included, becomes "3px;".
            body = body.Replace("333px;", "3px;");
                // The result always starts with "*", whatever the templates returned.
                return "*" + body;
        }

        /// <summary>
        /// Splits content into four parts around tag: Ertek1 is the text before the enclosing
        /// table, Ertek3 is that table's opening up to the tag, Ertek4 runs from after the tag
        /// through "&lt;/table&gt;", and Ertek2 is the rest. It needs a "&lt;table" before the tag
        /// and a "&lt;/table&gt;" after it, or Substring throws.
        /// </summary>
        private GetS4Rec KonvertalContent(string content,string tag)
        {
            // Without the tag, only Ertek2 is set (to a message via As.Cc), so the caller's page
            // becomes the wrapped divs followed by that message.
            if(content.IndexOf(tag) < 0) return new GetS4Rec("", As.Cc("Nem sikerült a generálás!"), "", "");

            string firstpart = content.Substring(0,content.IndexOf(tag));
            string thirth;
            string cikk = firstpart.Substring(firstpart.LastIndexOf("<table"));
            thirth = content.Substring(content.IndexOf(tag));
            // The start offset 7 is the length of "{doksi}". The length IndexOf+1 ends exactly
            // after "</table>". Example: "{doksi}</td></tr></table>x" has "</table>" at 17, so
            // Substring(7, 18) yields "</td></tr></table>".
            string cikk2 = thirth.Substring(7,thirth.IndexOf("</table>")+1);

            firstpart=firstpart.Substring(0,firstpart.LastIndexOf("<table"));


            thirth= thirth.Substring(thirth.IndexOf("</table>")+8);

            return new GetS4Rec(firstpart,thirth,cikk,cikk2);

        }

        /// <summary>
        /// Wraps each div of htmlContent between ret.Ertek3 and ret.Ertek4, giving one copy of the
        /// original table per div. "//div" matches divs at any depth, so a nested div appears both
        /// inside its parent and on its own. With no divs, SelectNodes returns null and the result
        /// is "".
        /// </summary>
        private string KonvertalDivekbolTablak(string htmlContent, GetS4Rec ret)
        {
            var doc = new HtmlDocument();
            doc.LoadHtml(htmlContent);

            var sb = new StringBuilder();
            var divs = doc.DocumentNode.SelectNodes("//div");
            if (divs != null)
            {
                foreach (var div in divs)
                {
                    // A div tartalmát formázott HTML táblázatba csomagoljuk
                    string divContent = div.OuterHtml;
                    sb.AppendLine($"{ret.Ertek3}{divContent}{ret.Ertek4}");
                }
            }
            return sb.ToString();
        }

        public string? EgysegRendszTip(decimal Id_Egyseg)
        {

            try
            {
                // Returns the unit's RENDSZERTIPUS, or null when no unit matches or the query
                // fails; errors are logged under As.GetKezelo() because no caller id is passed in.
                return Db.EGYSEG
                .Where(e => e.ID_EGYSEG == Id_Egyseg)
                .Select(e => e.RENDSZERTIPUS)
                .FirstOrDefault();
            }
                catch (DbUpdateException dbEx)
            {
                As.LogTableInsert("EgysegRendszTip", "select", dbEx.InnerException == null ? dbEx.Message : dbEx.InnerException.Message, As.GetKezelo());
                return null;
            }
            catch (Exception e)
            {
                As.LogTableInsert("EgysegRendszTip", "select", e.InnerException == null ? e.Message : e.InnerException.Message , As.GetKezelo());
                return null;
            }

           
        }

        public List<HaziOrvRec>? HaziOrvosList(decimal kezelo)
        {

            try
            {
                // Loads every row without filter or ordering. Unlike the other lookups, a failure
                // yields an empty list rather than null; kezelo is used only for logging.
                return Db._HAZIORV.Select(h => new HaziOrvRec(
                    h.ID_HAZIORV,
                    h.KEZELONEV,
                    h.BELEPOKOD,
                    h.FI_IRSZ,
                    h.VAROS,
                    h.CIM
                    )).ToList();
            }
            catch (DbUpdateException dbEx)
            {
                As.LogTableInsert("HaziOrvosList", "select", dbEx.InnerException == null ? dbEx.Message : dbEx.InnerException.Message , kezelo);
                return new List<HaziOrvRec>();
            }
            catch (Exception e)
            {
                As.LogTableInsert("HaziOrvosList", "select", e.InnerException == null ? e.Message : e.InnerException.Message , kezelo);
                return new List<HaziOrvRec>();
            }

        }

        public HaziOrvRec? GetHaziOrvosById(decimal Id_Haziorv, decimal kezelo)
        {

            try
            {
                // Returns null both when no row has this id and when the query fails, so callers
                // cannot tell the two apart.
                return Db._HAZIORV
                .Where(h => h.ID_HAZIORV == Id_Haziorv)
                .Select(h => new HaziOrvRec(
                    h.ID_HAZIORV,
                    h.KEZELONEV,
                    h.BELEPOKOD,
                    h.FI_IRSZ,
                    h.VAROS,
                    h.CIM
                    )).FirstOrDefault();
            }
            catch (DbUpdateException dbEx)
            {
                As.LogTableInsert("GetHaziOrvosById", "select", dbEx.InnerException == null ? dbEx.Message : dbEx.InnerException.Message, kezelo);
                return null;
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetHaziOrvosById", "select", e.InnerException == null ? e.Message : e.InnerException.Message , kezelo);
                return null;
            }
        }

        /// <summary>
        /// Returns "" on success or a message from Cc. A nonzero ID loads the tracked row through
        /// Find, so the field copies below are saved by change tracking. An ID of 0 creates a new
        /// row, which is added before saving.
        /// </summary>
        public string SaveHaziOrvos(HaziOrvRec s, decimal kezelo)
        {

            _HAZIORV? ho = new();
            if (s.ID_HAZIORV != 0)
            {
                ho = Db._HAZIORV.Find(s.ID_HAZIORV);
            }
            else
            {
                ho = new();

            }

            // BELEPOKOD must be unique among the other rows; excluding the record's own ID lets an
            // unchanged code be saved again.
            if (Db._HAZIORV.Where(e => e.BELEPOKOD == s.BELEPOKOD && e.ID_HAZIORV != s.ID_HAZIORV).Any())
            {
                return Cc("Ilyen kóddal már létezik felvett háziorvos!");
            }

            ho.KEZELONEV = s.KEZELONEV;
            ho.BELEPOKOD = s.BELEPOKOD;
            ho.FI_IRSZ = s.FI_IRSZ;
            ho.VAROS = s.VAROS;
            ho.CIM = s.CIM;

            if (ho.ID_HAZIORV == 0)
            {
                Db._HAZIORV.Add(ho);

            }

            try
            {
                // The log entry is written before SaveChanges, so a new record is logged with ID
                // 0.
                As.DbLog("HAZIORV|" + ho.ID_HAZIORV, "save", JsonConvert.SerializeObject(ho), "SaveHaziOrvos");
                Db.SaveChanges();
                return "";
            }
            catch (DbUpdateException dbEx)
            {
                As.LogTableInsert("SaveHaziOrvos", "save", dbEx.InnerException == null ? dbEx.Message : dbEx.InnerException.Message, kezelo);
                return Cc("Nem sikerült a mentés!");
            }
            catch (Exception e)
            {
                As.LogTableInsert("SaveHaziOrvos", "save", e.InnerException == null ? e.Message : e.InnerException.Message , kezelo);
                return Cc("Nem sikerült a mentés!");
            }
        }

        public List<GetStringRec>? GetJellegTip(string ertek, decimal kezelo)
        {
            try
            {
                // Accepts a comma list with optional spaces and single quotes, e.g. "'A', 'B'"
                // gives {A, B}; duplicates collapse in the set.
                var kodok = ertek.Split(',')
                  .Select(s => s.Trim().Trim('\''))
                  .ToHashSet();

                // Several codes can share a name, so the names are deduplicated before each is
                // wrapped in a GetStringRec.
                return Db.FE_V_JELLEG_TIP
                        .Where(t => kodok.Contains(t.KOD))
                        .OrderBy(t => t.NEV)
                        .Select(t => t.NEV)
                        .Distinct()
                        .Select(nev => new GetStringRec(nev))
                        .ToList();
            }
            catch (DbUpdateException dbEx)
            {
                As.LogTableInsert("GetJellegTip", "select", dbEx.InnerException == null ? dbEx.Message : dbEx.InnerException.Message, kezelo);
                return null;
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetJellegTip", "select", e.InnerException == null ? e.Message : e.InnerException.Message , kezelo);
                return null;
            }

        }

        public List<GetStringRec>? GetJellegKod(string ertek, decimal kezelo)
        {
            // The list is parsed before the try, so an exception here, such as Split on a null
            // ertek, is not caught or logged by this method.
            var kodok = ertek.Split(',')
                    .Select(s => s.Trim().Trim('\''))
                    .ToHashSet();

            try
            {
                return Db.FE_V_JELLEG
                        .Where(t => kodok.Contains(t.JELLEG_KOD))
                        .OrderBy(t => t.NEV)
                        .Select(t => t.NEV)
                        .Distinct()
                        .Select(nev => new GetStringRec(nev))
                        .ToList();
            }
            catch (DbUpdateException dbEx)
            {
                As.LogTableInsert("GetJellegKod", "select", dbEx.InnerException == null ? dbEx.Message : dbEx.InnerException.Message, kezelo);
                return null;
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetJellegKod", "select", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
                return null;
            }

        }



        public List<GetString2Rec>? GetForgalmiOrvos(string ertek, decimal kezelo)
        {
            try
            {
                // Each item must parse as a decimal; decimal.Parse tolerates surrounding spaces,
                // but an empty or non-numeric item, e.g. from "12,,7", throws and the method logs
                // and returns null.
                var ids = ertek.Split(',')
                               .Select(decimal.Parse)
                               .ToHashSet();

                // Returns login code and name pairs for the given KEZELO ids, ordered by name; ids
                // with no matching row are left out.
                return Db.KEZELO
                        .Where(k => ids.Contains(k.ID_KEZELO))
                        .OrderBy(k => k.KEZELONEV)
                        .Select(k => new GetString2Rec(k.BELEPOKOD, k.KEZELONEV))
                        .ToList();
            }
            catch (DbUpdateException dbEx)
            {
                As.LogTableInsert("GetForgalmiOrvos", "select", dbEx.InnerException == null ? dbEx.Message : dbEx.InnerException.Message, kezelo);
                return null;
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetForgalmiOrvos", "select", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
                return null;
            }
        }
    }



}
