// Stand-in for NReco.PdfGenerator (not served here): page margins of HtmlToPdfConverter.
namespace NReco.PdfGenerator
{
    /// <summary>Page margins in millimetres; null leaves wkhtmltopdf's default.</summary>
    public class PageMargins
    {
        public float? Top { get; set; }
        public float? Bottom { get; set; }
        public float? Left { get; set; }
        public float? Right { get; set; }
    }
}
