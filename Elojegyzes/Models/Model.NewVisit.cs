/*
 * Declares record types for history entries and their related rows inside the partial Model class,
 * and gives the partial record EsemenypropRec a deconstructor so it can be unpacked into eight
 * values.
 */
using System;

namespace Elojegyzes.Models
{
    public partial class Model
    {
        public partial record EsemenypropRec
        {
            /// <summary>
            /// The out-parameter order fixes the order of tuple deconstruction, so swapping the
            /// long or string parameters would silently mix values of the same type.
            /// </summary>
            public void Deconstruct(out long Id_History, out long Id_Beteg, out DateTime ErkIdo,
                out DateTime? TavIdo,
                out long Id_Egyseg, out long Id_Kezelo,
                out string EgysegNev, out string KezeloNev)
            {
                Id_History = this.Id_History;
                Id_Beteg = this.Id_Beteg;
                ErkIdo = this.ErkIdo;
                TavIdo = this.TavIdo;
                Id_Egyseg = this.Id_Egyseg;
                Id_Kezelo = this.Id_Kezelo;
                EgysegNev = this.EgysegNev;
                KezeloNev = this.KezeloNev;
            }
        }

        /// <summary>
        /// Positional record, so two instances with equal fields compare as equal.
        /// </summary>
        public record EsemenypropBnoRec(
            string Bnokod, string Bnonev, long history);

        /// <summary>
        /// Fi_Egyseg is decimal and Fi_Kezelo nullable here, while SetNewHistoryRec takes long for
        /// both, so copying values across needs an explicit cast and a null decision.
        /// </summary>
        public record NewHistRec(long Id_History, long Fi_Beteg, decimal Fi_Egyseg, long? Fi_Kezelo, long Fi_Felvivo, DateTime Erkido);
    
       public record SetNewHistoryRec(
            long Id_History, long Fi_Beteg, long Fi_Egyseg, long Fi_Kezeloorvos,
            long Fi_Felvevo, string Hist_Tipus, string Hist_Lezarva,
            long Fi_Kezelo, DateTime ModDatum, DateTime ErkIdo,
            long Fi_Modosito);

        public record SetNewJaroRec(long If_Jarobeteg, long Naploszam, long Fi_Kezelo, DateTime ModDatum);

        public partial record GetFogBeavatkRec(long Id_Fog, long Fi_History, decimal Fi_Beavfog, string Fi_Fogterkat, long Fi_BNO, int Menny, string Felszin, string Fogszam, string Megj, decimal Perc, string Marado, string WHO, string BNO, string WHO_Nev);
    }
}
