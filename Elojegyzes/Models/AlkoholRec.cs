/*
 * Immutable positional record pairing a decimal key with a text field; equality compares both
 * values.
 */
namespace Elojegyzes.Models
{
    public record AlkoholRec(decimal ID_ALKOHOL, string MEGNEV);
}
