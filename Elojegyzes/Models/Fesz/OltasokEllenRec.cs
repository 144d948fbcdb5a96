
/*
 * Immutable positional record pairing a decimal identifier with three nullable strings.
 */
namespace Elojegyzes.Models.Fesz
{
    public record class OltasokEllenRec(decimal Id_ellen, string? Megnev, string? Archiv, string? Kod);
}
