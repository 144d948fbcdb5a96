/*
 * Loads form templates from the database and turns them into filled-in HTML documents.
 * GetFormsEgys lists the visible, non-archived templates of one unit together with their type
 * data. GetFormsDocument either decodes a stored template from Windows-1250 bytes, wrapping it
 * with optional header and footer templates and a style block, or takes HTML supplied by the
 * caller, and in both cases hands the text to GetFormsDocumentContent. That method checks the
 * three func/id pairs of the selection for "beteg", "jogsi", "fogl" and "esem" in that fixed
 * order, expands ** markers through NyomtatvanyProp and fills {name} and {{name}} placeholders
 * through GetFormsValues, which reads the data object's properties by reflection. Getkorlapok
 * returns text from FESZService, HTML-encoded with its line breaks turned into <br />.
 */
using Elojegyzes.Data.Entities;
using LinqToDB;
using Elojegyzes.Models;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using System.Security.Cryptography;

namespace Elojegyzes
{
    public partial class AdminService
    {

        /// <summary>
        /// Returns forms of the given unit whose ARCHIV is "N" and LATHATO is "I". The inner join
        /// drops any form whose Fi_tipus has no NYOMTATVANYTIPUS row. Any exception is logged with
        /// the current handler and the method returns null, so callers must check for null.
        /// </summary>
        public List<FormsRec> GetFormsEgys(decimal egyseg)
        {

            try
            {
                var q = from f in db.Forms
                        join n in db.NYOMTATVANYTIPUS on f.Fi_tipus equals n.ID
                        where f.ARCHIV == "N" && f.FI_EGYSEG == egyseg && f.LATHATO=="I"
                        select new
                        {
                            Id_forms = f.ID_FORMS,
                            Fi_egyseg = f.FI_EGYSEG,
                            Label = f.LABEL!,
                            Document = f.DOCUMENT!,
                            Fi_szoveg = f.Fi_szoveg!,
                            Fi_tipus = f.Fi_tipus,
                            Szures = n.SZURES!,
                            Tipus = n.TIPUS
                        };

                // The anonymous projection is mapped to FormsRec in a second Select, which casts
                // the nullable unit to decimal.
                var qlist = q
                            .Select(t => new FormsRec(
                                    t.Id_forms,
                                    (decimal)t.Fi_egyseg!,
                                    t.Label!,
                                    t.Document!,
                                    t.Fi_szoveg!,
                                    t.Fi_tipus,
                                    t.Szures!,
                                    t.Tipus
                                    ))
                            .ToList();

                return qlist;
            }
            catch (DbUpdateException ex)
            {

                // The inner exception's message is preferred because it usually carries the
                // database error text.
                LogTableInsert("GetFormsEgys", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            }
            catch (Exception ex)
            {

                LogTableInsert("GetFormsEgys", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            }
            // Reached only after one of the catch blocks has logged the failure.
            return null!;
        }

        /// <summary>
        /// Uses the stored template only when f.html is null or empty. It returns "" if no form row
        /// matches f.Id or if its DOCUMENT is null. Otherwise f.html goes straight to the filling
        /// step.
        /// </summary>
        public string GetFormsDocument(FormsSelectRec f, decimal kezelo)
        {
            // t collects the header and footer markup, and r becomes "1" once either has been
            // added. footer is passed to setHeaderStyle as the footer height and is not assigned
            // in this method.
            string t = "";
            string r = "";
            string h = "";
            string footer = "";
            if ((f.html == null) || (f.html == ""))
            {
                var doc = (from d in db.Forms
                           where d.ID_FORMS == f.Id
                           select new
                           {
                               DOCUMENT = d.DOCUMENT,
                               HEADER = d.FI_HEADER,
                               FOOTER = d.FI_FOOTER
                           }).SingleOrDefault();

                if (doc != null)
                {
                    var d1 = doc.DOCUMENT;
                    if (d1 != null)
                    {
                        
                        // Code page 1250 on .NET Core and later needs the code-pages encoding
                        // provider to be registered.
                        h = System.Text.Encoding.GetEncoding(1250).GetString(d1);
                        if (doc.HEADER != null)
                        {
                            // The header is another Forms row, referenced by its ID in FI_HEADER,
                            // and the footer works the same way through FI_FOOTER.
                            var ds = (from d in db.Forms
                                      where d.ID_FORMS == doc.HEADER
                                      select d.DOCUMENT)
                                   .SingleOrDefault();
                            t = t + "<header>" + System.Text.Encoding.GetEncoding(1250).GetString(ds!) + "</header>";
                            r = "1";
                        }
                        if (doc.FOOTER != null)
                        {
                            var ds = (from d in db.Forms
                                      where d.ID_FORMS == doc.FOOTER
                                      select d.DOCUMENT)
                                   .SingleOrDefault();
                            t = t + "<footer>" + System.Text.Encoding.GetEncoding(1250).GetString(ds!) + "</footer>";
                            r = "1";
                        }
                        // Header and footer go before the body text inside one body element. For
                        // example, header "A", footer "B" and body "C" give
                        // "<body><header>A</header><footer>B</footer>C</body>".
                        h = "<body>" + t + h + "</body>";
                        if (r == "1")
                        {
                            // The style block is appended after the closing body tag, and only
                            // when a header or footer was added.
                            h = h + setHeaderStyle(footer);
                        }
                        return GetFormsDocumentContent(f, h, kezelo);
                    }
                    return "";
                }
            }
            else if (f.html != null && f.html != "")
            {
                return GetFormsDocumentContent(f, f.html,kezelo);
            }
            return "";
        }

        /// <summary>
        /// Builds a fixed CSS block for fixed-position page headers and footers. footerheight is
        /// inserted as a pixel value, and the footer's ::after content shows a label followed by a
        /// section counter that starts at 1.
        /// </summary>
        public string setHeaderStyle(string footerheight)
        {

            return ""+

                "<style>"+
                    "body {"+
                        "    counter-reset: section 1;"+
                    "}"+
                    ".ujsor {"+
                        "    page-break-after: always;"+
                    "}"+
                    "#page-footer {"+
                        "    position: fixed;" +
                        "    bottom: 0;" +
                        "    height: " + footerheight +"px;" +
                        "    width: 1024px;" +
                        "    border-top: 1px solid black;" +
                        "    display: table-footer-group;" +
                    "}" +
                    ".page-header {" +
                        "    position: fixed;" +
                        "    top: 0mm;" +
                        "    width: 100%;" +
                        "    border-bottom: 1px solid black;" +
                    "}" +
                    "#page-footer:after {" +
                        "    counter-increment: section;" +
                        "    content: \"oldal: \" counter(section);" +
                    "}" +
                    ".page-number {" +
                        "    content: counter(page)" +
                    "}" +
                "</style>";
        }

        /// <summary>
        /// Fills the caller's HTML directly, with no database lookup and no header, footer or style
        /// wrapping.
        /// </summary>
        public string GetFormsDocumentHtml(FormsSelectRec f, decimal kezelo)
        {

            string szoveg = f.html!;
            return GetFormsDocumentContent(f, szoveg, kezelo);
        }

        /// <summary>
        /// For each kind, the first of func1, func2 and func3 that matches decides which id is
        /// used. The id paired with a matching func must not be null, because the (decimal) cast
        /// would throw. The blocks run in the order beteg, jogsi, fogl, esem. Once a placeholder
        /// has been replaced it is no longer present, so an earlier data set wins when property
        /// names repeat. For example, if both patient and event data have Nev, the patient value
        /// fills {nev}.
        /// </summary>
        public string GetFormsDocumentContent(FormsSelectRec f, string szoveg, decimal kezelo)
        {

            // id is shared by all four blocks, and each block overwrites it.
            decimal? id = 0;
            // The event id is computed before any block runs because the fogl block needs it for
            // **szemurlap**. For example, func1 "fogl" with func2 "esem" and id2 55 gives 55. If
            // no pair is "esem", the value is 0.
            decimal esemid = f.func1 == "esem" ? (decimal)f.id1! : f.func2 == "esem" ? (decimal)f.id2! : f.func3 == "esem" ? (decimal)f.id3! : 0;
            if ((f.func1 == "beteg") || (f.func2 == "beteg") || (f.func3 == "beteg"))
            {
                if (f.func1 == "beteg")
                {
                    id = f.id1;
                }
                else if (f.func2 == "beteg")
                {
                    id = f.id2;
                }
                else if (f.func3 == "beteg")
                {
                    id = f.id3;
                }

                Elojegyzes.Models.FormsBetegadatok? formsbetegadatok = GetFormsBetegadatok((decimal)id!);
                if (formsbetegadatok != null)
                {
                    szoveg = GetFormsValues(formsbetegadatok, szoveg);
                }
            }

            if ((f.func1 == "jogsi") || (f.func2 == "jogsi") || (f.func3 == "jogsi"))
            {
                if (f.func1 == "jogsi")
                {
                    id = f.id1;
                }
                else if (f.func2 == "jogsi")
                {
                    id = f.id2;
                }
                else if (f.func3 == "jogsi")
                {
                    id = f.id3;
                }


                var jogsinyomtatvany = GetJogsiNyomtat((decimal)id!);
                if (jogsinyomtatvany != null)
                {
                    szoveg = GetFormsValues(jogsinyomtatvany, szoveg!);
                }
            }

            if ((f.func1 == "fogl") || (f.func2 == "fogl") || (f.func3 == "fogl"))
            {
                if (f.func1 == "fogl")
                {
                    id = f.id1;
                }
                else if (f.func2 == "fogl")
                {
                    id = f.id2;

                }
                else if (f.func3 == "fogl")
                {
                    id = f.id3;

                }
                //aggregálandó korlapok kitöltése
                if (szoveg.IndexOf("**korlatozas**") > -1)
                {
                    string ki = NyomtatvanyProp("**korlatozas**", (decimal)id!);
                    szoveg = szoveg.Replace("**korlatozas**", ki);
                }

                // This runs before the esem block, so when both kinds are present **szemurlap** is
                // filled from the event id here, and the esem block no longer finds it.
                if (szoveg.IndexOf("**szemurlap**") > -1)
                {
                    string ki = NyomtatvanyProp("**szemurlap**", esemid);
                    szoveg = szoveg.Replace("**szemurlap**", ki);
                }


                if (szoveg.IndexOf("**korl_megj**") > -1)
                {
                    string ki = NyomtatvanyProp("**korl_megj**", (decimal)id!);
                    szoveg = szoveg.Replace("**korl_megj**", ki);
                }

                // Placeholders are filled only after the markers have been expanded, so
                // placeholders inside the inserted text get filled as well.
                var fesz_vizsgalatok = GetFormsFeVizsgalatok((decimal)id!);
                if (fesz_vizsgalatok != null)
                {
                    szoveg = GetFormsValues(fesz_vizsgalatok, szoveg);
                }
            }

            if ((f.func1 == "esem") || (f.func2 == "esem") || (f.func3 == "esem"))
            {
                if (f.func1 == "esem")
                {
                    id = f.id1;
                }
                else if (f.func2 == "esem")
                {
                    id = f.id2;
                }
                else if (f.func3 == "esem")
                {
                    id = f.id3;
                }

                //korlapok kitöltése
                

                if (szoveg.IndexOf("**szemurlap**") > -1)
                {
                    string ki = NyomtatvanyProp("**szemurlap**", (decimal)id!);
                    szoveg = szoveg.Replace("**szemurlap**", ki);
                }
                if (szoveg.IndexOf("**receptek**") > -1)
                {
                    string ki = NyomtatvanyProp("**receptek**", (decimal)id!);
                    szoveg = szoveg.Replace("**receptek**", ki);
                }

                if (szoveg.IndexOf("**korlapok**") > -1)
                {
                    string ki = NyomtatvanyProp("**korlapok**", (decimal)id!);
                    szoveg = szoveg.Replace("**korlapok**", ki);
                }

                // Unlike the other loaders, the event data is fetched with the handler id passed
                // in.
                var esem = GetFormsEsemenyek((decimal)id!,kezelo);
                if (esem != null)
                {
                    szoveg = GetFormsValues(esem, szoveg);
                }
            }

            return szoveg;
        }

        /// <summary>
        /// Placeholders are found case-insensitively but replaced only in all-lowercase or
        /// all-uppercase form. For example, for property Nev, "{{nev}}" and "{{NEV}}" are filled
        /// but "{{Nev}}" stays. When {{x}} occurs, only that double-brace form is replaced and any
        /// single {x} remains. Properties that are not string, DateTime or decimal are skipped. A
        /// null adat returns "" and drops the whole text.
        /// </summary>
        public string GetFormsValues<T>(T adat, string szoveg)
        {

            if (adat is null)
                return "";
            string m = "";
            string result = "";
            decimal v;
            v = 0;
            DateTime dat = DateTime.Now;
            foreach (var p in adat.GetType().GetProperties())
            {
                m = p.Name.ToLower();
                if ((szoveg.ToLower().IndexOf('{' + m + '}') > -1) ||
                    (szoveg.ToLower().IndexOf("{{" + m + "}}") > -1))
                {
                    if (szoveg.ToLower().IndexOf("{{" + m + "}}") > -1)
                    {
                        m = "{{" + m + "}}";
                    }
                    else
                    {
                        m = "{" + m + "}";
                    }
                    Type t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                    if (t == typeof(System.String))
                    {
                        if (p.GetValue(adat, null) != null)
                        {
                            // Only string values are HTML-encoded, while dates and numbers are
                            // inserted as formatted.
                            result = System.Net.WebUtility.HtmlEncode(p.GetValue(adat, null)!.ToString());
                        }
                        else
                        {
                            result = "";
                        }
                        szoveg = szoveg.Replace(m, result);
                        szoveg = szoveg.Replace(m.ToUpper(), result);
                    }
                    else if (t == typeof(System.DateTime))
                    {
                        if (p.GetValue(adat, null) != null)
                        {
                            dat = (DateTime)p.GetValue(adat, null)!;
                            // For example, 5 March 2024 14:07 becomes "2024.03.05 14:07".
                            result = dat.ToString("yyyy.MM.dd HH:mm");
                        }
                        else
                        {
                            result = "";
                        }
                        szoveg = szoveg.Replace(m, result);
                        szoveg = szoveg.Replace(m.ToUpper(), result);
                    }
                    else if (t == typeof(System.Decimal))
                    {
                        if (p.GetValue(adat, null) != null)
                        {
                            v = (decimal)p.GetValue(adat, null)!;
                            // Whole values print without decimals and others print with two. For
                            // example, 12.0 gives "12", 12.5 gives "12.50", and 0 gives "" because
                            // # digits drop a lone zero.
                            if (v == (int)v)
                            {
                                result = v.ToString("############");
                            }
                            else
                            {
                                result = v.ToString("############.00");
                            }
                        }
                        else
                        {
                            result = "";
                        }
                        szoveg = szoveg.Replace(m, result);
                        szoveg = szoveg.Replace(m.ToUpper(), result);
                    }

                }
            }
            // These run after the property loop, so a property named today would fill these
            // placeholders first.
            szoveg = szoveg.Replace("{{TODAY}}", DateTime.Now.ToString("yyyy.MM.dd"));
            szoveg = szoveg.Replace("{{today}}", DateTime.Now.ToString("yyyy.MM.dd"));

            return szoveg;
        }

        /// <summary>
        /// FESZService is resolved from the service provider on each call. An empty text yields
        /// just "*". For example, "a\r\nb" gives "*&lt;div&gt;a&lt;br /&gt;b&lt;/div&gt;", because
        /// \r\n is matched before the single \n and \r alternatives.
        /// </summary>
        public string Getkorlapok(decimal history)
        {
            FESZService _feszService = _serviceProvider.GetRequiredService<FESZService>();
            string ambl = _feszService.GetDoksiAmblap(history, GetKezelo());
            if (ambl != "")
            {
                ambl = "<div>" + System.Text.RegularExpressions.Regex.Replace(System.Net.WebUtility.HtmlEncode(ambl), @"\r\n|\n|\r", "<br />") + "</div>";
            }
            else
            {
                ambl = "";
            }

            return "*" + ambl;
        }
    }
}
