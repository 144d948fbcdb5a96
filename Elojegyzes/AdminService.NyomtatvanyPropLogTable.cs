/*
 * Builds the HTML fragments that fill placeholders in printed forms, and reads the error and
 * action logs for administration screens. NyomtatvanyProp takes a placeholder key and a record id
 * and passes that id to the section builder for the key. GetSzemeszetiUrlap and GetReceptek each
 * return an empty string when they have nothing to print, so the empty section adds no heading.
 * GetErrorList returns every error row, newest first. GetLogTableList filters the log by whole
 * days, attaches the operator name and returns at most 500 rows.
 */
using System;
using System.Collections.Generic;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using System.Data;
using System.Linq;
using System.Net;
using System.Text;

namespace Elojegyzes
{
    public partial class AdminService
    {
        /// <summary>
        /// The key must match exactly, asterisks and case included. Every builder gets the same Id,
        /// and the switch appends the output of just one of them.
        /// </summary>
        public string NyomtatvanyProp(string nyomtProp, decimal Id)
        {
            string result = string.Empty;
            switch (nyomtProp)
            {
                case "**korlatozas**":
                    result += KorlatozasokKiiras(Id);
                    break;
                case "**szemurlap**":
                    result += GetSzemeszetiUrlap(Id);
                    break;
                case "**receptek**":
                    result += GetReceptek(Id);
                    break;
                case "**korlapok**":
                    result += Getkorlapok(Id);
                    break;
                case "**korl_megj**":
                    result += KorlatozasSzoveg(Id);
                    break;
                case "**fe_iskola**":
                    result += KepzettsegekSzovegek(Id);
                    break;
            }
            // Always wrapped, so an unknown key or an empty section still gives "<div></div>".
            return "<div>" + result + "</div>";
        }

        public string GetSzemeszetiUrlap(decimal Id)
        {
            var par = new { Id = Id };
            var sb = new StringBuilder();
            // Takes the first saved form whose FI_HISTORY equals Id. SavedHtml is inserted as
            // markup, unchanged.
            var fullrec = db.SzemeszetiUrlap.Where(s => s.FI_HISTORY == par.Id)
                                    .Select(s => s.SavedHtml)
                                    .FirstOrDefault();
            // A missing or empty saved form yields an empty string, so no heading is printed.
            if (fullrec != null && fullrec != "")
                fullrec = "<b>Szemészeti ürlap</b></br>" + fullrec + "</br>";
            else
                fullrec = "";
            return fullrec;
        }

        public string GetReceptek(decimal Id)
        {
            StringBuilder sb = new StringBuilder();
            // The prescriptions are enumerated twice, once by Count() and once by the loop.
            var rec = GetReceptToEsemenyView(Id);

            // No prescriptions gives an empty string without the heading.
            if (rec.Count() > 0)
            {
                sb.Append($"<b><u>Felírt receptek: </u></b></br>");
                foreach (var r in rec)
                {
                    sb.Append($"<b>{WebUtility.HtmlEncode(r.nev)} {WebUtility.HtmlEncode(r.kisz)}</b></br>");
                    // Each prescription gives two lines: the name and packaging in bold, then the
                    // daily count, the dose and the prescribing date in yyyy.MM.dd form. All text
                    // fields go through HtmlEncode.
                    sb.Append($"Adag: {WebUtility.HtmlEncode(r.napidb.ToString())} db - {WebUtility.HtmlEncode(r.dozis)}  {r.felirva.ToString("yyyy.MM.dd")}</br>");
                }
                return sb.ToString();
            }
            else
                return "";
        }


        /// <summary>
        /// There is no row limit, so the size of the result grows with the Error table.
        /// </summary>
        public List<ErrorRec> GetErrorList()
        {
            var q = db.Error
                .OrderByDescending(t => t.Created)
                .Select(t => new ErrorRec(t.Id, t.Values, t.Created));

            return q.ToList();
        }

        public List<LogTableRec> GetLogTableList(DateTime? datumtol, DateTime? datumig)
        {
            // DefaultIfEmpty makes this a left join: a log row with no matching operator is kept,
            // with k null. The cast lets the id be compared with the nullable KEZELO column.
            var q =
                from l in db.LOGTABLE
                from k in db.KEZELO.Where(k => (decimal?)k.ID_KEZELO == l.KEZELO).DefaultIfEmpty()
                select new { l, k };

            // Only the date part of datumtol is used, so the whole start day is included.
            if (datumtol.HasValue)
                q = q.Where(t => t.l.DATUM >= datumtol.Value.Date);

            // The end is moved to the next midnight and excluded, so the whole datumig day is
            // included. For example, datumig at 10:30 keeps rows up to but not including 00:00 of
            // the following day.
            if (datumig.HasValue)
                q = q.Where(t =>t.l.DATUM < datumig.Value.Date.AddDays(1));
            // Ordering before Take keeps the newest 500 matching rows, not an arbitrary 500.
            q = q.OrderByDescending(t => t.l.DATUM).Take(500);
            // KezeloNev is null for log rows without an operator.
            return q.Select(t => new LogTableRec(t.l.ID, t.l.DATUM, t.l.ACTION, t.l.INFO, t.l.ERROR, t.l.KEZELO, t.k != null ? t.k.KEZELONEV : null))
                .ToList();
        }
    }
}
