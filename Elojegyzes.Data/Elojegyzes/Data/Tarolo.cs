/*
 * Process-wide shared state kept in static properties and fields of one static class: flag strings
 * with defaults, the current user record, cached lookup collections, a settings dictionary, and
 * HTML and CSS text for building printed pages. Because every member is static and settable, a
 * value written by one caller is what every other caller reads. The nested records describe the
 * rows held in those collections.
 */
using System.Collections.Generic;

namespace Elojegyzes.Data
{
    public static class Tarolo
    {
        public static string MenuValtas { get; set; } = "I";

        public static string MainTitle { get; set; } = "";

        /// <summary>
        /// These have no initializer, so Lepes starts at 0 and the strings at null until some code
        /// assigns them.
        /// </summary>
        public static int Lepes { get; set; }
        public static string SqlIni { get; set; }
        public static string AltMessage { get; set; }

        public static string PopupMessage { get; set; }

        /// <summary>
        /// Declared decimal to match the Id_kezelo member of UserRec.
        /// </summary>
        public static decimal IdKezelo { get; set; }

        public static string PageLepes { get; set; }

        public  static string UserValtas { get; set; } = "I";

        /// <summary>
        /// Null until assigned, so readers must not touch its members before a user record is
        /// stored.
        /// </summary>
        public static UserRec UserAdat { get; set; }

        public static string Username { get; set; } = "_";

        public static string Histlezarva { get; set; } = "N";

        /// <summary>
        /// Null until assigned; bfog below does not fill or return this property.
        /// </summary>
        public static List<SetFogBeavatkRec> getFog { get; set; }

        /// <summary>
        /// Each call allocates a new empty list, so callers never share the result.
        /// </summary>
        public static List<SetFogBeavatkRec> bfog() 
        {
            return new List<SetFogBeavatkRec>();
        }

        /// <summary>
        /// Callers can swap the whole collection through the setter but cannot add items through
        /// this type.
        /// </summary>
        public static IReadOnlyCollection<GetBekorvRec> getBekorv { get; set; }

        public static IReadOnlyCollection<GetBekuldoRec> getBekuldo { get; set;}      


        public record UserRec(decimal Id_kezelo, string nev, string Belepokod);

        /// <summary>
        /// Created once when the class initializes; Add with an existing key throws
        /// ArgumentException, while the indexer overwrites.
        /// </summary>
        public static Dictionary<string, string> Ini_olvas = new Dictionary<string, string>();

        public static string ProgramVerzio { get; set; } = "V.: 0.20170.01";

        #region HtmlContentDocuments

        /// <summary>
        /// Verbatim string with doubled quotes; {{headercontent}} and {{bodycontent}} are
        /// placeholders for text substitution, and the body's 333px top margin clears the 322px
        /// header block.
        /// </summary>
        public static string AlapHtml = @"<html><head></head><body style=""font-family:Calibri ;"">
        <div style=""display:none;"">
            <header>
                <div style=""height:322px;width:1024px;"">
                  {{headercontent}}
                </div>
            </header>
        </div>
        <div style=""display:none;"">
           <footer>
               <div style=""width:1024px;""><div>&nbsp;</div><div>&nbsp;</div>
                   <div style=""border-top:1px solid gray;"">
                       <div style=""float:left;"">
                       netMátrix 0.2001.11
                       </div>
                       <div style=""float:right;"">
                           <span class=""page""></span> / <span class=""topage""></span>
                       </div>
                       <div style=""clear:both;""></div>
                   </div>
                </div>
           </footer>
        </div>
        <div style=""width:1024px; margin-top:333px;"">
           {{bodycontent}}
        </div></body></html>";
        #endregion

        /// <summary>
        /// The .page-header height of 322px matches the header block in AlapHtml; the body counter
        /// starts at 1 and #page-footer:after increments it.
        /// </summary>
        public static string AlapHtmlStyle = "<style>" +
  "   body {" +
  "        counter-reset: section 1;" +
  "    }" +
  "    .ujsor {" +
  "        page-break-after: always;" +
  "    }" +
  "    .page-header, .page-header-space {" +
  "        height: 322px;" +
  "    }" +
  "    footer{" +
  "       height:200px;" +
  "       }" +
  "    #page-footer {" +
  "        position: fixed;" +
  "        bottom: 0;" +
  "        height: 100px;" +
  "        width: 1024px;" +
  "        border-top: 1px solid black; /* for demo */" +
  "        display: table-footer-group;" +
  "    }" +
  "    .page-header {" +
  "        position: fixed;" +
  "        top: 0mm;" +
  "        width: 100%;" +
  "        border-bottom: 1px solid black; /* for demo */" +
  "        background: yellow; /* for demo */" +
  "    }" +
  "    #page-footer:after {" +
  "        counter-increment: section;" +
  "        content: \"oldal: \" counter(section);" +
  "    }" +
  "    .page-number {" +
  "        content: counter(page)" +
  "    }" +
  "</style>";

        public record SetFogBeavatkRec(long Id_Fog, long Fi_History, decimal Fi_Beavfog, string Fi_Fogterkat,
                long Fi_BNO, int Menny, string Felszin, string Fogszam, string Megj, decimal Perc, string Marado,
                string WHO, string BNO, string WHO_Nev);
        /// <summary>
        /// GetBekorvRec and GetBekuldoRec share one shape but are distinct types, so one cannot be
        /// stored in the other's collection.
        /// </summary>
        public record GetBekorvRec (int Id_bekorv, string Kod, string Nev, string Archiv);

        public record GetBekuldoRec (int Id_Bekuldo, string Kod, string Nev, string Archiv);    





    }
}
