using System.Text.RegularExpressions;

namespace Elojegyzes
{
    /// <summary>
    /// HTML helpers for printouts.
    /// </summary>
    public static class HtmlConverter
    {
        /// <summary>
        /// Turns lines separated by &lt;br&gt; tags into &lt;div&gt; blocks, so that each line is
        /// its own block; an empty line stays an empty line. Text without &lt;br&gt; is returned
        /// unchanged.
        /// </summary>
        public static string ReplaceBrWithDiv(string html)
        {
            if (string.IsNullOrEmpty(html))
                return html ?? "";
            var parts = Regex.Split(html, @"<br\s*/?>", RegexOptions.IgnoreCase);
            if (parts.Length == 1)
                return html;
            return string.Concat(parts.Select(p => p.Length == 0 ? "<div><br></div>" : "<div>" + p + "</div>"));
        }
    }
}
