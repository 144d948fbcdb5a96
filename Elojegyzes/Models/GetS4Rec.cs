/*
 * Immutable positional record grouping four string values compared by value equality.
 */
namespace Elojegyzes.Models
{
    public record GetS4Rec(string Ertek1, string Ertek2, string Ertek3, string Ertek4);
}
