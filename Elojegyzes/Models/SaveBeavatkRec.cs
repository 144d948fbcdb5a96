/*
 * Immutable eleven-field positional record nested in Model, compared by value, not reference.
 */
namespace Elojegyzes.Models
{
    public partial class Model
    {
        public record SaveBeavatkRec(long Id_Fog, long Fi_History, decimal Fi_Beavfog, string Fi_Fogterkat, long Fi_BNO, int Menny, string Felszin,
            string Fogszam, string Megj, decimal Perc, string Marado);
    }
}
