/*
 * Immutable positional record pairing a string key with a text field; equality compares both
 * values.
 */
namespace Elojegyzes.Models
{
    public record BALESETJELZRec(string ID_BALESETJELZ, string BALESETNEV);
}
