/*
 * Mirrors EloVizsRovatTetelSave field by field, except every value here is a string.
 */
namespace Elojegyzes.Models
{
    public record EloVizsRovatTetelSaveH(string Szoveg,
        string idleiras,
        string vizsgid,
        string egyseg,
        string id)
    {
    }
}
