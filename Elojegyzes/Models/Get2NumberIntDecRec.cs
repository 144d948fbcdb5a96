/*
 * Positional record pairing a nullable int with a nullable decimal.
 */
namespace Elojegyzes.Models
{
    public record Get2NumberIntDecRec(int? Ertek1, decimal? Ertek2);
}
