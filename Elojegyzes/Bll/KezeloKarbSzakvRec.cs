/*
 * Immutable record of FI_SZAKVIZSGA and SZAKVIZSGA with a HasSzakVizsga flag.
 */
namespace Elojegyzes.Bll
{
    public record KezeloKarbSzakvRec(string FI_SZAKVIZSGA, string SZAKVIZSGA, bool HasSzakVizsga);
}
