/*
 * Two form-selection records share one field layout and differ only in their field types.
 */
namespace Elojegyzes.Models
{
    public record FormsSelectRec(int Id, string Label, string Szures, string func1, string func2, string func3, decimal? id1, decimal? id2, decimal? id3, string html);
    /// <summary>
    /// Every field here is typed as a string.
    /// </summary>
    public record FormsSelectRecH(string Id, string Label, string Szures, string func1, string func2, string func3, string id1, string id2, string id3, string html);
}
