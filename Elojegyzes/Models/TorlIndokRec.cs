/*
 * Immutable positional record pairing a decimal Id_Kezelo with two strings.
 */
namespace Elojegyzes.Models
{
    public record TorlIndokRec(decimal Id_Kezelo, string KezeloKod, string KezeloNev);
}
