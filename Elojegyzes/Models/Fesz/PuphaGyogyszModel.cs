
/*
 * Declares an empty class and a positional record keyed by a decimal.
 */
namespace Elojegyzes.Models.Fesz
{
    public class PuphaGyogyszModel
    {
    }

    public record class PuphaKeresoEgyszeru(decimal Id_gyogysz, string? Oep_nev, string? Oep_kisz, string? Hatoanyag);
}
