/*
 * Declares value holders nested in the partial Model class: two immutable positional records and
 * one mutable class. ElojegyzClass carries the same thirteen values as ElojegyzRec, in the same
 * order, plus six more. None of these types has methods or logic.
 */
using System;

namespace Elojegyzes.Models
{
    public partial class Model
    {

        /// <summary>
        /// As a positional record, two instances compare equal only when all thirteen members are
        /// equal, and members cannot be reassigned after construction.
        /// </summary>
        public record ElojegyzRec(int Id, DateTime Kezd, DateTime Vege, int Foglalt, int Szabad, int Fi_kezelo, int nap, string Napnev, string Kiir, string Kezelonev, string Taj, string Betegnev, string Tel);

        /// <summary>
        /// Unlike ElojegyzRec, every property here has a public setter, so values can be changed
        /// after construction; the class also uses reference equality rather than member equality.
        /// </summary>
        public class ElojegyzClass
        {
            /// <summary>
            /// Each parameter is copied unchanged into the property of the same name, with no
            /// validation, so null strings stay null. Callers passing arguments by position must
            /// keep this exact order of nineteen parameters.
            /// </summary>
            public ElojegyzClass(int Id, DateTime Kezd, DateTime Vege, int Foglalt, int Szabad, int Fi_kezelo, int nap, string Napnev, string Kiir, string Kezelonev, string Taj, string Betegnev, string Tel, DateTime AlapKezd, DateTime AlapVege, int IdBetegElojegyzett, string szin, string nemkell, decimal ? Fi_egyseg)
            {
                this.Id = Id;
                this.Kezd = Kezd;
                this.Vege = Vege;
                this.Foglalt = Foglalt;
                this.Szabad = Szabad;
                this.Fi_kezelo = Fi_kezelo;
                this.nap = nap;
                this.Napnev = Napnev;
                this.Kiir = Kiir;
                this.Kezelonev = Kezelonev;
                this.Taj = Taj;
                this.Betegnev = Betegnev;
                this.Tel = Tel;
                this.AlapKezd = AlapKezd;
                this.AlapVege = AlapVege;
                this.IdBetegElojegyzett = IdBetegElojegyzett;
                this.szin = szin;
                this.nemkell = nemkell;
                this.Fi_egyseg = Fi_egyseg;
            }

            public int Id { get; set; }
            public DateTime Kezd { get; set; }
            public DateTime Vege { get; set; }
            public int Foglalt { get; set; }
            public int Szabad { get; set; }
            public int Fi_kezelo { get; set; }
            public int nap { get; set; }
            public string Napnev { get; set; }
            public string Kiir { get; set; }
            public string Kezelonev { get; set; }
            public string Taj { get; set; }
            public string Betegnev { get; set; }
            public string Tel { get; set; }

            public DateTime AlapKezd { get; set; }
            public DateTime AlapVege { get; set; }
            public int IdBetegElojegyzett { get; set; }
            public string szin { get; set; }
            public string nemkell { get; set; }
            /// <summary>
            /// Fi_egyseg is the only nullable member of this class, so it can be left empty where
            /// the other value-type members always hold a value.
            /// </summary>
            public decimal? Fi_egyseg { get; set; }

        }
        /// <summary>
        /// Szoba and EgysegId are nullable and may be absent; value equality compares all twelve
        /// members.
        /// </summary>
        public record Rendelesi_NapRec(int Id, DateTime Kezd, DateTime Vege, int Foglalt, int Szabad, int DolgozoId, int nap, string Idopont, DateTime StartDatum, DateTime StopDatum, int? Szoba, int? EgysegId);

    }
}
