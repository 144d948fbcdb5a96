// Stand-in for NReco.PdfGenerator (not served here): page orientation of HtmlToPdfConverter.
namespace NReco.PdfGenerator
{
    /// <summary>Page orientation; Default leaves wkhtmltopdf's (portrait).</summary>
    public enum PageOrientation
    {
        Default = 0,
        Landscape = 1,
        Portrait = 2
    }
}
