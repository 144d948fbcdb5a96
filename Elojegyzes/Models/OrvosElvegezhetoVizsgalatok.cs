/*
 * Positional record with the same shape as EgysegElvegezhetoVizsgalatok, with Id_kezelo and
 * Kezelonev in place of Id_egyseg and Nev.
 */
namespace Elojegyzes.Models
{
    public record OrvosElvegezhetoVizsgalatok(decimal? Id_kezelo, string Kezelonev, decimal? Id_vizsg, string VizsgNev, bool Jel);
}
