/*
 * Immutable positional record holding three strings, equal when all three match.
 */
namespace Elojegyzes.Models
{
    public record GetStringThreeRec(string Ertek1,string Ertek2,string Ertek3);
}
