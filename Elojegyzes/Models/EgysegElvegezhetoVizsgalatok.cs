/*
 * Positional record pairing nullable Id_egyseg and Nev with nullable Id_vizsg, VizsgNev and a bool
 * Jel; equality compares all five values.
 */
namespace Elojegyzes.Models
{
    public record EgysegElvegezhetoVizsgalatok(decimal? Id_egyseg, string Nev, decimal? Id_vizsg, string VizsgNev, bool Jel);
}
