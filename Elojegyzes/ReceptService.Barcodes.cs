/*
 * Builds the prescription barcodes and the HTML page the printed prescription is laid out on.
 * Extra_kod packs the prescription's date, insurance number, diagnosis code, entitlement, product
 * code, quantity, stamp and specialist-opinion age into a digit string. It adds a final digit from
 * of_bin2dec and hands the string to GenerateBarcodeSvg, which returns SVG markup. ReceptHtml
 * emits a template of absolutely positioned placeholders and advances the shared ReceptDb counter,
 * so each later call lands lower on the page. VonalkodIlleszt and EESZTVonalkodIlleszt then
 * substitute rendered barcodes into that template, and GetReceptEESZT reads the data needed for
 * the EESZT barcode.
 */
using Barcoder;
using Barcoder.Code128;
using Barcoder.Renderer.Svg;
using Elojegyzes.Data;
using Elojegyzes.Models;
using Microsoft.AspNetCore.Identity.UI.Services;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime;


namespace Elojegyzes
{
    public partial class ReceptService
    {
        /// <summary>
        /// Pieces are appended in a fixed order: day of year (3), TAJ (at least 9), diagnosis block
        /// (6), entitlement digit (1), TTT (at least 9), quantity (at least 3), stamp (5 or more),
        /// opinion age (2), literal "041", one digit from the newest announcement date, and one
        /// digit from the s_uzem flags. With inputs that fit their widths this gives 43 characters.
        /// </summary>
        public string Extra_kod(DateTime adt_datum, String as_taj, String as_bno, String as_jogcim, String as_helyett,
            String as_ttt, int? al_menny, String szakv_datum, string as_pecset)
        {
            // s_uzem gathers three 0/1 flags, one each for the "H" diagnosis branch, substitution
            // and a six-character stamp, and is turned into the last digit.
            string s_kod = "";
            string s_foglalkozas_kod = "";
            string s_tmp = "";
            string s_inditas_kod = "";
            string s_uzem = "";
            string s_hiany = "";
            DateTime dDatumSzakv;

            // 1900-01-01 is only a placeholder. It is never used for a difference, because
            // szakv_datum is then empty and the "00" branch is taken.
            dDatumSzakv = new DateTime(1900, 1, 1, 0, 0, 0);
            // Without a stamp the opinion date is dropped, so the opinion-age field becomes "00"
            // even when a date was passed.
            if (as_pecset == "")
            {
                szakv_datum = "";
            }
            if (szakv_datum != "")
            {
                // DateTime.Parse uses the current culture, so szakv_datum must be in a format that
                // culture accepts or a FormatException is thrown.
                dDatumSzakv = DateTime.Parse(szakv_datum + " 00:00");
            }

            DateTime newYear = new DateTime(adt_datum.Year, 1, 1, 0, 0, 0);
            TimeSpan ts = (adt_datum - newYear);
            // Day of year counted from 1, e.g. 1 February gives 31 whole days + 1 = 32, appended
            // as "032".
            int li_nap = (int)ts.TotalDays + 1;

            s_tmp = li_nap.ToString();
            s_kod = s_kod + s_tmp.PadLeft(3, '0');

            //Betegsegbiztosítás: 
            s_kod = s_kod + as_taj.PadLeft(9, '0');


            // Short codes are left-padded to five characters, so "J45" becomes "00J45". Index 3 is
            // then tested and index 0 kept as the leading character.
            s_hiany = as_bno.PadLeft(5, '0');
            string tisztasag = s_hiany.Substring(3, 1);

            s_foglalkozas_kod = s_hiany.Substring(0, 1);
            s_hiany = s_hiany.Substring(1, 4);

            // In the "H" branch the two-digit code comes from the first of the last four
            // characters, followed by two characters, a "0" in place of the H, and the final
            // character.
            if (tisztasag == "H")
            {
                s_uzem = "1";
                char[] chars = s_hiany.ToCharArray();
                s_kod = s_kod + ((int)chars[0]).ToString().PadLeft(2, '0') + s_hiany.Substring(0, 2) + "0" + s_hiany.Substring(3);
            }
            else
            {
                s_uzem = "0";
                char[] numbs = s_foglalkozas_kod.ToCharArray();
                // Example: "J0190" has '9' at index 3, so this branch runs. 'J' has character code
                // 74, giving "74" + "0190" = "740190".
                s_kod = s_kod + (((int)numbs[0]).ToString().PadLeft(2, '0')) + s_hiany;
            }

            //Jogcím: 
            if (as_jogcim == "35")
            {
                s_inditas_kod = "8";
            }
            else if (as_jogcim == "36")
            {
                s_inditas_kod = "9";
            }
            else if (as_jogcim == "1")
            {
                s_inditas_kod = "1";
            }
            else if (as_jogcim == "2")
            {
                s_inditas_kod = "2";
            }
            else if (as_jogcim == "3")
            {
                s_inditas_kod = "3";
            }
            else if (as_jogcim == "4")
            {
                s_inditas_kod = "4";
            }
            else if (as_jogcim == "5")
            {
                s_inditas_kod = "5";
            }
            else if (as_jogcim == "6")
            {
                s_inditas_kod = "6";
            }
            else if (as_jogcim == "7")
            {
                s_inditas_kod = "7";
            }
            else
            {
                // Any entitlement not listed, including null or empty, is encoded the same as "1".
                s_inditas_kod = "1";
            }
            s_kod = s_kod + s_inditas_kod;

            if (as_helyett == "I")
            {
                s_uzem = s_uzem + "1";
            }
            else
            {
                s_uzem = s_uzem + "0";
            }

            //TTT
            string ttt_szam = as_ttt;
            ttt_szam = ttt_szam.PadLeft(9, '0');
            s_kod = s_kod + ttt_szam;
            //Menny
            s_kod = s_kod + al_menny.ToString().PadLeft(3, '0');
            // For a six-character stamp the first character is dropped and the flag set. Shorter
            // stamps are zero-padded to five, and longer ones are appended whole.
            if (as_pecset.Length == 6)
            {
                s_kod = s_kod + as_pecset.Substring(1, 5);
                s_uzem = s_uzem + "1";
            }
            else
            {
                s_kod = s_kod + as_pecset.PadLeft(5, '0');
                s_uzem = s_uzem + "0";

            }

            if (szakv_datum == "")
            {
                s_kod = s_kod + "00";
            }
            else
            {
                DateTime adt_szakdat = adt_datum;

                TimeSpan difference = (adt_szakdat - dDatumSzakv);
                li_nap = (int)difference.TotalDays;
                s_tmp = li_nap.ToString();
                // Days between the opinion date and the prescription date. Anything over 96 is
                // capped to "99", e.g. 10 days gives "10" and 120 days gives "99".
                if (int.Parse(s_tmp) > 96)
                {
                    s_kod = s_kod + "99";
                }
                else
                {
                    s_kod = s_kod + s_tmp.PadLeft(2, '0');
                }
            }

            s_kod = s_kod + "041";
            string s_vonaldate = "";
            // Max works on the stored strings, so the newest date is found by text order. Only the
            // first 10 characters, up to any space, are kept.
            s_vonaldate = db.PUPHAX_KIHIRDETES.Select(p => p.ERV_DATUM).Max();
            s_vonaldate = s_vonaldate.Substring(0, 10);

            if (s_vonaldate.IndexOf(" ") >= 0)
            {
                s_vonaldate = s_vonaldate.Substring(0, s_vonaldate.IndexOf(" "));
            }
            if (s_vonaldate == null)
            {
                s_vonaldate = DateTime.Now.ToString("yyyy.MM.dd");
            }
            // Dates written with slashes are reparsed with the current culture and reformatted to
            // yyyy.MM.dd so the later parse sees one shape.
            if (s_vonaldate.IndexOf("/") >= 0)
            {
                s_vonaldate = DateTime.Parse(s_vonaldate).ToString("yyyy.MM.dd");
            }

            if (s_vonaldate != "")
            {
                // Elapsed 30-day periods since that date. Only the last digit is kept, e.g. 65
                // days → 2 → "02" → "2", and 330 days → 11 → "011" → "1".
                li_nap = (int)((adt_datum - DateTime.Parse(s_vonaldate + " 00:00")).TotalDays / 30);
                s_tmp = ("0" + li_nap.ToString());
                s_kod = s_kod + s_tmp.Substring((s_tmp.Length) - 1, 1);
            }
            else
            {
                // This branch appends two characters where the other appends one.
                s_kod = s_kod + "01";
            }

            // The three flags read as binary, e.g. "101" → 5, give a single digit from 0 to 7.
            s_kod = s_kod + of_bin2dec(s_uzem).ToString().Substring(0, 1);
            return GenerateBarcodeSvg(s_kod, "2");

        }


        /// <summary>
        /// Renders codeForBarcode as a Code 128 SVG and rewrites its root element with a physical
        /// size and position. tipus "1" places it at 110 mm / 110.75 mm, and any other value at 10
        /// mm / 190.75 mm.
        /// </summary>
        public string GenerateBarcodeSvg(string codeForBarcode, string tipus)
        {
            var barcode = Code128Encoder.Encode(codeForBarcode, true, false);

            SvgRenderer svgRenderer = new SvgRenderer(null);
            string svgString;
            using (MemoryStream ms = new MemoryStream())
            using (StreamReader sr = new StreamReader(ms))
            {
                // The renderer writes into the stream, so Position must be reset to 0 before the
                // reader can read back what was written.
                svgRenderer.Render(barcode, ms);
                ms.Position = 0;
                svgString = sr.ReadToEnd();
            }

            double conversionFactor = 0.7; // Adjust this factor to control the scaling
            int codeLength = codeForBarcode.Length * 11; // Multiply by 11 to account for additional border lines at the ends

            int charactersMargin = 44;
            int totalLength = codeLength + charactersMargin;
            // Width grows with code length, e.g. 43 characters: 43 × 11 + 44 = 517, × 0.7 = 361.9
            // mm.
            double scaledLength = conversionFactor * totalLength;

            // Scale the barcode by modifying the viewBox attribute
            if (tipus == "1")
            {
                // InvariantCulture keeps a dot as the decimal separator in the SVG attributes
                // whatever the server culture. The renderer's own attributes stay after the
                // inserted ones.
                svgString = svgString.Replace("<svg", $"<svg width=\"{scaledLength.ToString(CultureInfo.InvariantCulture)}mm\" height=\"10mm\" viewBox=\"0 0 {scaledLength.ToString(CultureInfo.InvariantCulture)}mm 10mm\" x=\"110mm\" y=\"110.75mm\" xmlns=\"http://www.w3.org/2000/svg\"");
            }
            else
            {
                svgString = svgString.Replace("<svg", $"<svg width=\"{scaledLength.ToString(CultureInfo.InvariantCulture)}mm\" height=\"10mm\" viewBox=\"0 0 {scaledLength.ToString(CultureInfo.InvariantCulture)}mm 10mm\" x=\"10mm\" y=\"190.75mm\" xmlns=\"http://www.w3.org/2000/svg\"");

            }
            // Replace hits every path element, so all bars get the same 0.7 mm stroke width.
            svgString = svgString.Replace("<path", $"<path stroke-width=\"0.7mm\"");

            return svgString;
        }
        /// <summary>
        /// Same rendering as GenerateBarcodeSvg but with a fixed 310×60 px box and a fixed 5 mm /
        /// 90.75 mm position. The viewBox is read from As.F_setup under the key "eesztbarcode"
        /// instead of being computed.
        /// </summary>
        public string GenerateBarcodeSvgEEESZT(string codeForBarcode)
        {
            var barcode = Code128Encoder.Encode(codeForBarcode, true, false);

            SvgRenderer svgRenderer = new SvgRenderer(null);
            string svgString;
            using (MemoryStream ms = new MemoryStream())
            using (StreamReader sr = new StreamReader(ms))
            {
                svgRenderer.Render(barcode, ms);
                ms.Position = 0;
                svgString = sr.ReadToEnd();
            }

            // Scale the barcode by modifying the viewBox attribute
            svgString = svgString.Replace("<svg", "<svg width=\"310px\" height=\"60px\" viewBox=\"" + As.F_setup("eesztbarcode") + "\" x=\"5mm\" y=\"90.75mm\" xmlns=\"http://www.w3.org/2000/svg\"");
         
            return svgString;
        }
        /// <summary>
        /// Reads a string of digits as binary from left to right, adding 2^(len−i) for each '1',
        /// e.g. "110" → 4 + 2 = 6. An empty string gives 0. Digits other than 1 add nothing, and a
        /// non-digit makes int.Parse throw.
        /// </summary>
        public int of_bin2dec(string as_bin)
        {
            string s_bin;
            int n_value;
            int n_len;
            int i;
            int n_tval;

            n_value = 0;
            s_bin = as_bin;
            n_len = s_bin.Length;

            for (i = 1; i < n_len + 1; i++)
            {
                n_tval = int.Parse(s_bin.Substring(i - 1, 1));
                if (n_tval == 1)
                {
                    n_value = n_value + (int)((n_tval * Math.Pow(2, (n_len - i))));
                }

            }
            return n_value;

        }




        public string VonalkodIlleszt(string recept, string kod)
        {
            // Replaces every "{vonalkod}" placeholder, so the barcode is inserted into each
            // prescription block built so far.
            recept = recept.Replace("{vonalkod}", kod);
            return recept;
        }
        /// <summary>
        /// Shifts a top coordinate by 385 mm per prescription already built, e.g. with ReceptDb =
        /// 2, 55 becomes 2 × 385 + 55 = 825.
        /// </summary>
        public String RecOffsetTop(int value)
        {
            if (ReceptDb == 0)
                return value.ToString();
            value = ((ReceptDb * 385) + value);
            return value.ToString();
        }
        public String RecOffsetLeft(int value)
        {
            return value.ToString();
        }
        /// <summary>
        /// The template's text fields are placeholders in braces that are filled later by string
        /// replacement. All top values go through RecOffsetTop, so this block is placed under any
        /// earlier ones.
        /// </summary>
        public string ReceptHtml()
        {
            String strtemp;
            strtemp = "";

            strtemp += "<body style=\"width:1024px; margin:0; padding:0;\">";
            strtemp += "<div style=\"position:absolute;top:" + RecOffsetTop(55) + "mm; left:" + RecOffsetLeft(10) + "mm;font-size:22px; \">{betegnev}</div>";
            strtemp += "<div style=\"position:absolute;top:" + RecOffsetTop(55) + "mm; left:" + RecOffsetLeft(110) + "mm;font-size:22px; \">{szuldat}</div>";
            strtemp += "<div style=\"position:absolute;top:" + RecOffsetTop(62) + "mm; left:" + RecOffsetLeft(10) + "mm;font-size:20px;width:78mm \">{varos}</div>";
            strtemp += "<div style=\"position:absolute;top:" + RecOffsetTop(67) + "mm; left:" + RecOffsetLeft(110) + "mm;font-size:22px; \">{eny}</div>";
            strtemp += "<div style=\"position:absolute;top:" + RecOffsetTop(78) + "mm; left:" + RecOffsetLeft(100) + "mm;font-size:22px; \">{eu}</div>";
            strtemp += "<div style=\"position:absolute;top:" + RecOffsetTop(90) + "mm; left:" + RecOffsetLeft(10) + "mm;font-size:22px; \">{taj}</div>";
            strtemp += "<div style=\"position:absolute;top:" + RecOffsetTop(90) + "mm; left:" + RecOffsetLeft(56) + "mm;font-size:22px; \">{recbno}</div>";
            strtemp += "<div style=\"position:absolute;top:" + RecOffsetTop(90) + "mm; left:" + RecOffsetLeft(83) + "mm;font-size:22px; \">{recdatum}</div>";
            strtemp += "<div style=\"position:absolute;top:" + RecOffsetTop(89) + "mm; left:" + RecOffsetLeft(136) + "mm;font-size:22px; \">{hely}</div>";


            strtemp += "<div style=\"position:absolute;top:" + RecOffsetTop(101) + "mm;left:" + RecOffsetLeft(22) + "mm;font-size:22px; \">{a}</div>";
            strtemp += "<div style=\"position:absolute;top:" + RecOffsetTop(101) + "mm;left:" + RecOffsetLeft(39) + "mm;font-size:22px; \">{g}</div>";
            strtemp += "<div style=\"position:absolute;top:" + RecOffsetTop(101) + "mm;left:" + RecOffsetLeft(57) + "mm;font-size:22px; \">{h}</div>";
            strtemp += "<div style=\"position:absolute;top:" + RecOffsetTop(101) + "mm;left:" + RecOffsetLeft(75) + "mm;font-size:22px; \">{k}</div>";
            strtemp += "<div style=\"position:absolute;top:" + RecOffsetTop(101) + "mm;left:" + RecOffsetLeft(93) + "mm;font-size:22px; \">{u}</div>";
            strtemp += "<div style=\"position:absolute;top:" + RecOffsetTop(101) + "mm;left:" + RecOffsetLeft(111) + "mm;font-size:22px;\">{r}</div>";
            strtemp += "<div style=\"position:absolute;top:" + RecOffsetTop(101) + "mm;left:" + RecOffsetLeft(129) + "mm;font-size:22px;\">{e}</div>";
            strtemp += "<div style=\"position:absolute;top:" + RecOffsetTop(101) + "mm;left:" + RecOffsetLeft(148) + "mm;font-size:22px;\">{t}</div>";



            strtemp += "<div style=\"position:absolute;top:" + RecOffsetTop(113) + "mm;left:" + RecOffsetLeft(38) + "mm;font-size:22px; \">{pecset}</div>";
            strtemp += "<div style=\"position:absolute;top:" + RecOffsetTop(113) + "mm;left:" + RecOffsetLeft(64) + "mm;font-size:22px; \">{szakvdatum}</div>";
            strtemp += "<div style=\"position:absolute;top:" + RecOffsetTop(113) + "mm;left:" + RecOffsetLeft(108) + "mm;font-size:22px; \">{naploszam}</div>";

            //EESZT
            strtemp += "<div style=\"position:absolute;top:" + RecOffsetTop(122) + "mm;left:" + RecOffsetLeft(105) + "mm;font-size:22px; \">{eesztvonalkod}</div>";
            
            // The medicine block is a 110 mm wide container whose inner divs flow vertically. Only
            // the container itself is absolutely positioned.
            strtemp += "<div style=\"position:absolute;top:" + RecOffsetTop(138) + "mm;left:" + RecOffsetLeft(10) + "mm;font-size:18px;width:110mm; \">";
            strtemp += "<div>{recept}</div>";
            strtemp += "<div>{csomag}</div>";
            strtemp += "<div><hr /></div>";
            strtemp += "<div>{adagolas}</div>";
            strtemp += "<div>{havi_adag}</div>";
            strtemp += "</div>";

            strtemp += "<div style=\"position:absolute;top:" + RecOffsetTop(250) + "mm;left:" + RecOffsetLeft(10) + "mm;font-size:22px; \">{vonalkod}</div>";

            strtemp += "</body>";

            // The counter is raised only after all offsets are computed, so this block uses the
            // count from before the call and the next call starts 385 mm lower.
            ReceptDb++;


            return strtemp;
        }

        public string EESZTVonalkodIlleszt(string recept, string kod)
        {
            string receptHtml = "";
            // Replaces every "{eesztvonalkod}" placeholder. The same code therefore appears in all
            // blocks still holding it.
            receptHtml = recept.Replace("{eesztvonalkod}", kod);

            return receptHtml;
        }

        /// <summary>
        /// Joins the prescription row to its product on FI_GYOGYSZ = ID_GYOGYSZ and projects the
        /// first match for the given id. Null is returned both when no row matches and when the
        /// query fails.
        /// </summary>
        public ReceptEESZTClass GetReceptEESZT(decimal gyfel_oepId)
        {
            try
            {
                return db.GYFEL_OEP.Join(db.PUPHA_GYOGYSZ, g => g.FI_GYOGYSZ, p => p.ID_GYOGYSZ, (g, p) => new { g, p })
                .Where(x => x.g.ID_GYFEL_OEP == gyfel_oepId)
                .Select(x => new ReceptEESZTClass(x.g.FI_HISTORY, x.p.TIPUS, x.p.PATIKA, x.p.EESZT_KULDES, x.g.FI_GYOGYSZ, x.g.FI_BETEG)).FirstOrDefault();
            }
            catch (DbUpdateException ex)
            {
                // Logs the inner exception's message when there is one, otherwise the outer
                // message, under the method name, an operation label and the value from
                // As.GetKezelo.
                As.LogTableInsert("GetReceptEESZT", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return null;
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetReceptEESZT", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return null;
            }
        }
    }
}
