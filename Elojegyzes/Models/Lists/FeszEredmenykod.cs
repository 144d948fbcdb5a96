/*
 * Immutable record pairing a Kod and Nev with a jel flag.
 */
namespace Elojegyzes.Models.Lists
{
    public record FeszEredmenykod(string Kod, string Nev, bool jel);
}
