/*
 * Reads records for an employer or for one patient history through Db and returns them as lists or
 * as an HTML fragment. Each query catches database errors, logs the innermost message with the
 * operator id kezelo through As.LogTableInsert, and returns an empty list or empty string instead
 * of throwing. GetDoksiAmblap reads a value from the history row and uses it to fetch an editor
 * menu through As. It then concatenates each menu entry's stored text, converted by
 * TextareaToHtml.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using static Elojegyzes.Models.UserModel;
using LinqToDB.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using System.Text.RegularExpressions;
using System.Data;
using System.Collections.Generic;

namespace Elojegyzes
{
    public partial class FESZService
    {
        /// <summary>
        /// Returns an id and name pair for each FE_MUNKAKOR row whose FI_MUNKAADO equals Id_Ceg. An
        /// employer with no rows yields an empty list, the same result as a failed query.
        /// </summary>
        public List<BetegMkhelyKeres_MkkorRec> BetegMkKeres_MkKorList(decimal Id_Ceg, decimal kezelo)
        {
            try
            {
                return Db.FE_MUNKAKOR
                .Where(m => m.FI_MUNKAADO == Id_Ceg)
                .Select(m => new BetegMkhelyKeres_MkkorRec(m.ID_MUNKAKOR, m.NEV)).ToList();
            }
            catch (DbUpdateException dbExp)
            {
                // Logs the inner exception's message when there is one, otherwise the outer
                // message, so the caller only ever sees an empty list.
                As.LogTableInsert("BetegMkKeres_MkKorList", "select", dbExp.InnerException == null ? dbExp.Message : dbExp.InnerException.Message, kezelo);
                return [];
            }
            catch (Exception exp)
            {
                // DbUpdateException derives from Exception, so it has to be caught first; this
                // branch handles every other failure the same way.
                As.LogTableInsert("BetegMkKeres_MkKorList", "select", exp.InnerException == null ? exp.Message : exp.InnerException.Message, kezelo);
                return [];
            }
        }
        public List<DiagnSzoveg> GetDiagnSzoveg(decimal history, decimal kezelo)
        {
            try
            {
                // The inner join drops any DIAGNOZIS row whose DIAGKOD matches no _BNO.ID_BNO.
                return Db.DIAGNOZIS.Join(Db._BNO, d => d.DIAGKOD, b => b.ID_BNO, (d, b) => new { d, b })
                .Where(x => x.d.FI_HISTORY == history)
                .Select(x => new DiagnSzoveg(x.b.BNOKOD, x.b.BNONEV, x.d.LATIN))
                .ToList();
            }
            catch (DbUpdateException dbExp)
            {
                As.LogTableInsert("GetDiagnSzoveg", "select", dbExp.InnerException == null ? dbExp.Message : dbExp.InnerException.Message, kezelo);
                return [];
            }
            catch (Exception exp)
            {
                As.LogTableInsert("GetDiagnSzoveg", "select", exp.InnerException == null ? exp.Message : exp.InnerException.Message, kezelo);
                return [];
            }
        }
        public string GetDoksiAmblap(decimal history, decimal kezelo)
        {
            var szoveg = "";
            List<DoksikClass> listDoksiClass = [];
            GetSSSDDDRec? GetSSSDDDRec;
            try
            {
                // Each doctor name comes from a KEZELO subquery and is null when no operator
                // matches. An unknown history id gives null here and an empty return.
                GetSSSDDDRec = Db.HISTORY.Where(h => h.ID_HISTORY == history)
                    .Select(h => new GetSSSDDDRec(
                        Db.KEZELO.Where(k => k.ID_KEZELO == h.FI_KEZELOORVOS).Select(k => k.KEZELONEV).FirstOrDefault(),
                        Db.KEZELO.Where(k => k.ID_KEZELO == h.FI_LEZARO_ORVOS).Select(k => k.KEZELONEV).FirstOrDefault(),
                        "",
                        h.FI_EGYSEG,
                        0.00m,
                        0.00m
                    )).FirstOrDefault();
            }
            catch (DbUpdateException dbExp)
            {
                As.LogTableInsert("GetDoksiAmblap", "select", dbExp.InnerException == null ? dbExp.Message : dbExp.InnerException.Message, kezelo);
                return "";
            }
            catch (Exception exp)
            {
                As.LogTableInsert("GetDoksiAmblap", "select", exp.InnerException == null ? exp.Message : exp.InnerException.Message, kezelo);
                return "";
            }
            if (GetSSSDDDRec != null)
            {
                // This runs outside the try, so exceptions from here or from GetHistdokumentum
                // reach the caller without being logged.
                List<LeirasREc> ListMenu = As.GetEditorMenu((int)GetSSSDDDRec.ErtekN1.Value, kezelo);
                for (int i = 0; i < ListMenu.Count; i++)
                {
                    var (dokSzoveg, sablon, formatum) = As.GetHistdokumentum(history, ListMenu[i].ID_LEIRAS);
                    listDoksiClass.Add(new DoksikClass(ListMenu[i].ID_LEIRAS, history, dokSzoveg, ListMenu[i].LEIRASNEV, ListMenu[i].FORMATUM, sablon, 0, "", ""));

                    // In menu order, each entry becomes an underlined bold heading followed by its
                    // converted text.
                    szoveg += "<div></div><div><strong><u>" + ListMenu[i].LEIRASNEV + "</u></strong></div><div>" + TextareaToHtml(dokSzoveg) + "</div><br>";
                }
            }
            return szoveg;
        }
        private static string TextareaToHtml(string textareaText)
        {
            // Null or empty text still leaves the section's heading, but with an empty body.
            if (string.IsNullOrEmpty(textareaText))
                return string.Empty;

            // Encode if necessary for HTML content safety
            return Regex.Replace(
                System.Net.WebUtility.HtmlEncode(textareaText),
                @"(\r?\n)+",
                match =>
                {
                    // Only \n is counted, so \r\n and \n runs are treated alike: "a\r\n\r\nb"
                    // becomes "a<br><br>b".
                    int newlineCount = Regex.Matches(match.Value, @"\n").Count;
                    if (newlineCount == 1)
                        return "<br>";
                    if (newlineCount == 2)
                        return "<br><br>";
                    // Otherwise, repeat as needed for longer sequences
                    int multiplier = newlineCount;
                    // Each newline in a run becomes one <br>, the same rule the two branches above
                    // apply to runs of one and two.
                    return string.Concat(Enumerable.Repeat("<br>", multiplier));
                });
        }
    }
}
