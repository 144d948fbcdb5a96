// Stand-in for NReco.PdfGenerator (not served here): the HtmlToPdfConverter members Elojegyzes calls
// (ViewPdfController), running wkhtmltopdf as the package does. Debian's wkhtmltopdf is built against
// unpatched Qt: it ignores --header-html/--footer-html and takes no cover or toc object, so the cover
// becomes the body's first page, the header goes at the top and the footer at the end of the body.
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;

namespace NReco.PdfGenerator
{
    /// <summary>Turns HTML into PDF with the wkhtmltopdf program (found on the PATH).</summary>
    public class HtmlToPdfConverter
    {
        /// <summary>Page margins in millimetres.</summary>
        public PageMargins Margins { get; set; } = new PageMargins();

        /// <summary>Page width in millimetres (with PageHeight, instead of A4).</summary>
        public float? PageWidth { get; set; }

        /// <summary>Page height in millimetres.</summary>
        public float? PageHeight { get; set; }

        public PageOrientation Orientation { get; set; } = PageOrientation.Default;

        /// <summary>Further wkhtmltopdf arguments, as on a command line.</summary>
        public string CustomWkHtmlArgs { get; set; }

        /// <summary>HTML of the page header.</summary>
        public string PageHeaderHtml { get; set; }

        /// <summary>HTML of the page footer.</summary>
        public string PageFooterHtml { get; set; }

        /// <summary>A table of contents before the body (needs a wkhtmltopdf with patched Qt).</summary>
        public bool GenerateToc { get; set; }

        /// <summary>The PDF of <paramref name="htmlContent"/>, with <paramref name="coverHtml"/> (if any) as its first page.</summary>
        public byte[] GeneratePdf(string htmlContent, string coverHtml)
        {
            if (GenerateToc)
                throw new NotSupportedException("wkhtmltopdf built against unpatched Qt makes no table of contents.");

            string html = Fold(htmlContent ?? "", coverHtml, PageHeaderHtml, PageFooterHtml);
            string dir = Path.Combine(Path.GetTempPath(), "pdfgen-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string input = Path.Combine(dir, "input.html");
                string output = Path.Combine(dir, "output.pdf");
                File.WriteAllText(input, html, new UTF8Encoding(false));

                var psi = new ProcessStartInfo("wkhtmltopdf")
                {
                    RedirectStandardError = true,
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                    WorkingDirectory = dir
                };
                foreach (string a in Arguments())
                    psi.ArgumentList.Add(a);
                // Further arguments as the caller wrote them (quotes group words, "" is an empty value).
                foreach (string a in SplitArgs(CustomWkHtmlArgs))
                    psi.ArgumentList.Add(a);
                psi.ArgumentList.Add(input);
                psi.ArgumentList.Add(output);

                using Process p = Process.Start(psi) ?? throw new InvalidOperationException("wkhtmltopdf did not start.");
                Task<string> err = p.StandardError.ReadToEndAsync();
                Task<string> outText = p.StandardOutput.ReadToEndAsync();
                if (!p.WaitForExit(TimeSpan.FromMinutes(2)))
                {
                    p.Kill(true);
                    throw new TimeoutException("wkhtmltopdf did not finish in 2 minutes.");
                }
                p.WaitForExit();
                if (p.ExitCode != 0 || !File.Exists(output))
                    throw new InvalidOperationException($"wkhtmltopdf exited with code {p.ExitCode}: {err.Result.Trim()}");
                return File.ReadAllBytes(output);
            }
            finally
            {
                try { Directory.Delete(dir, true); } catch (IOException) { }
            }
        }

        private IEnumerable<string> Arguments()
        {
            yield return "-q";
            yield return "--encoding";
            yield return "UTF-8";
            string Mm(float v) => v.ToString(System.Globalization.CultureInfo.InvariantCulture) + "mm";
            if (Margins?.Top != null) { yield return "-T"; yield return Mm(Margins.Top.Value); }
            if (Margins?.Bottom != null) { yield return "-B"; yield return Mm(Margins.Bottom.Value); }
            if (Margins?.Left != null) { yield return "-L"; yield return Mm(Margins.Left.Value); }
            if (Margins?.Right != null) { yield return "-R"; yield return Mm(Margins.Right.Value); }
            if (PageWidth != null && PageHeight != null)
            {
                yield return "--page-width"; yield return Mm(PageWidth.Value);
                yield return "--page-height"; yield return Mm(PageHeight.Value);
            }
            if (Orientation != PageOrientation.Default)
            {
                yield return "-O"; yield return Orientation.ToString();
            }
        }

        /// <summary>Cover (own page), header and footer put into the body of the document.</summary>
        private static string Fold(string html, string cover, string header, string footer)
        {
            var top = new StringBuilder();
            if (!string.IsNullOrWhiteSpace(cover))
                top.Append("<div style=\"page-break-after:always\">").Append(cover).Append("</div>");
            if (!string.IsNullOrWhiteSpace(header))
                top.Append("<div>").Append(header).Append("</div>");
            if (top.Length > 0)
            {
                Match body = Regex.Match(html, "<body[^>]*>", RegexOptions.IgnoreCase);
                int at = body.Success ? body.Index + body.Length : 0;
                html = html.Insert(at, top.ToString());
            }
            if (!string.IsNullOrWhiteSpace(footer))
            {
                int at = html.LastIndexOf("</body>", StringComparison.OrdinalIgnoreCase);
                string f = "<div>" + footer + "</div>";
                html = at >= 0 ? html.Insert(at, f) : html + f;
            }
            return html;
        }

        private static IEnumerable<string> SplitArgs(string args)
        {
            if (string.IsNullOrWhiteSpace(args)) yield break;
            var cur = new StringBuilder();
            bool quoted = false, any = false;
            foreach (char c in args)
            {
                if (c == '"') { quoted = !quoted; any = true; }
                else if (char.IsWhiteSpace(c) && !quoted)
                {
                    if (any) { yield return cur.ToString(); cur.Clear(); any = false; }
                }
                else { cur.Append(c); any = true; }
            }
            if (any) yield return cur.ToString();
        }
    }
}
