/*
 * Carries the same eleven fields as SaveBeavatkRec, in order and type, plus WHO, BNO and WHO_Nev.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Elojegyzes.Models
{
    public partial class Model
    {
        public record GetFogBeavatkRec(long Id_Fog, long Fi_History, decimal Fi_Beavfog, string Fi_Fogterkat, long Fi_BNO, int Menny, string Felszin,
            string Fogszam, string Megj, decimal Perc, string Marado, string WHO, string BNO, string WHO_Nev);
    }
}
