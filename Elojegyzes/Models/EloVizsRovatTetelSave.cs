/*
 * Same five fields as EloVizsRovatTetelSaveH, but its four identifiers are nullable decimals.
 */
namespace Elojegyzes.Models
{
    public record EloVizsRovatTetelSave(string Szoveg,
        decimal? idleiras,
        decimal? vizsgid,
        decimal? egyseg,
        decimal? id)
    {
    }
}
