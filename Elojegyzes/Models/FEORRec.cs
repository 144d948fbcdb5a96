/*
 * Positional record holding a string key and a text field, with value-based equality.
 */
namespace Elojegyzes.Models
{
    public record FeorRec(string ID_FEOR, string FOGLALKOZAS);
}
