/*
 * Immutable positional record of a string key and text; equality compares the two values.
 */
namespace Elojegyzes.Models
{
    public record FIZIOKERESRec(string ID_FIZIOKERES, string FIZIOKERESNEV);
}
