// Stand-in for the Dorlenix SOAP service: the PDFs of pro-formas and invoices. A plain PDF 1.4
// written here: A4 pages of text lines in the built-in Courier font (WinAnsi, with ő ű Ő Ű added
// through a Differences array), a cross-reference table with the byte offsets of the objects.
using System.Globalization;
using System.Text;

namespace Dorlenix.StandIn;

public static class Pdf
{
    const int PerPage = 60, Width = 95;

    public static byte[] Create(IReadOnlyList<string> lines)
    {
        var wrapped = new List<string>();
        foreach (var line in lines)
        {
            string s = line ?? "";
            do { wrapped.Add(s.Length > Width ? s[..Width] : s); s = s.Length > Width ? "  " + s[Width..] : ""; } while (s.Length > 0);
        }
        var pages = wrapped.Chunk(PerPage).ToList();

        // Objects: 1 catalog, 2 page tree, 3 font, then a page and its content for each page.
        var objects = new List<byte[]>
        {
            Ascii("<< /Type /Catalog /Pages 2 0 R >>"),
            Ascii("<< /Type /Pages /Kids [" + string.Join(" ", pages.Select((_, i) => $"{4 + 2 * i} 0 R")) + $"] /Count {pages.Count} >>"),
            Ascii("<< /Type /Font /Subtype /Type1 /BaseFont /Courier /Encoding << /Type /Encoding /BaseEncoding /WinAnsiEncoding " +
                  "/Differences [129 /Ohungarumlaut 141 /ohungarumlaut 143 /Uhungarumlaut 144 /uhungarumlaut] >> >>"),
        };
        for (int i = 0; i < pages.Count; i++)
        {
            objects.Add(Ascii($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents {5 + 2 * i} 0 R >>"));
            var content = new MemoryStream();
            content.Write(Ascii("BT /F1 9 Tf 11 TL 36 800 Td\n"));
            foreach (var l in pages[i])
            {
                content.Write(Ascii("("));
                content.Write(Text(l));
                content.Write(Ascii(") Tj T*\n"));
            }
            content.Write(Ascii($"ET\nBT /F1 8 Tf 36 30 Td (- {i + 1} / {pages.Count} -) Tj ET\n"));
            var body = content.ToArray();
            objects.Add(Concat(Ascii($"<< /Length {body.Length} >>\nstream\n"), body, Ascii("\nendstream")));
        }

        var pdf = new MemoryStream();
        pdf.Write(Ascii("%PDF-1.4\n%\u00e2\u00e3\u00cf\u00d3\n"));
        var offsets = new List<long>();
        for (int i = 0; i < objects.Count; i++)
        {
            offsets.Add(pdf.Position);
            pdf.Write(Ascii($"{i + 1} 0 obj\n"));
            pdf.Write(objects[i]);
            pdf.Write(Ascii("\nendobj\n"));
        }
        long xref = pdf.Position;
        var sb = new StringBuilder($"xref\n0 {objects.Count + 1}\n0000000000 65535 f \n");
        foreach (var o in offsets) sb.Append(o.ToString("0000000000", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
        sb.Append($"trailer\n<< /Size {objects.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
        pdf.Write(Ascii(sb.ToString()));
        return pdf.ToArray();
    }

    static byte[] Ascii(string s) => Encoding.Latin1.GetBytes(s);

    static byte[] Concat(params byte[][] parts) => parts.SelectMany(p => p).ToArray();

    /// <summary>A string literal's bytes: WinAnsi (Latin-1 range as is), ő ű Ő Ű at the codes of the Differences.</summary>
    static byte[] Text(string s)
    {
        var b = new List<byte>();
        foreach (char c in s)
        {
            byte v = c switch
            {
                'Ő' => 129, 'ő' => 141, 'Ű' => 143, 'ű' => 144,
                '…' => 0x85, '–' => 0x96, '—' => 0x97, '€' => 0x80, '„' => 0x84, '”' => 0x94,
                _ when c < 0x20 => (byte)' ',
                _ when c < 0x7f || (c >= 0xa0 && c <= 0xff) => (byte)c,
                _ => (byte)'?'
            };
            if (v == '(' || v == ')' || v == '\\') b.Add((byte)'\\');
            b.Add(v);
        }
        return b.ToArray();
    }
}
