/*
 * Immutable positional record pairing a decimal Id_Egyseg with Nev and BelsoKod strings.
 */
namespace Elojegyzes.Models
{
    public record ElojegyezhetoEgyseg(
        decimal Id_Egyseg,
        string Nev,
        string BelsoKod
    );
}
