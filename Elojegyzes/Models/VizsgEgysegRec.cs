/*
 * Positional record pairing a required decimal with three strings declared nullable.
 */
namespace Elojegyzes.Models
{
    public record VizsgEgysegRec(decimal Id_Egyseg, string? Nev, string? EgysegKod,string? Jelentokod)
    { }
}
