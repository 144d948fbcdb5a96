/*
 * Positional record of four values, whose instances compare equal when all their values are equal.
 */
namespace Elojegyzes.Models.Fesz
{
    public record FeszMunkakorRecRec( decimal Id_munkakor, string nev, decimal? fi_uzem, bool jel) {}
}
