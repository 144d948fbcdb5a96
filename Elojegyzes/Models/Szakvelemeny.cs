/*
 * Mutable holder of settable properties with no logic of its own: any code holding a reference can
 * change any value at any time, and as a plain class it compares by reference.
 */
using System;

namespace Elojegyzes.Models
{
    public class Szakvelemeny
    {
        public bool TobbIndikaciosPont { get; set; }
        public int BetegId { get; set; }
        /// <summary>
        /// Neither this nor the string properties are set by any constructor, so each
        /// reference-type property stays null until assigned.
        /// </summary>
        public Puphax_PrescriptionDrugDto ValasztottGyogysz { get; set; }
        public DateTime SzakvelemenyKiallitasDatum { get; set; }
        public DateTime ErvenyessegKezd { get; set; }
        public DateTime ErvenyessegVege { get; set; }
        public string SzakFelvitelTipus { get; set; }
        public string Kezelo { get; set; }
        public string SzakorvPecsetszam { get; set; }
        public string SzakorvMobil { get; set; }
        public string Intezmeny { get; set; }
        public string Egyseg { get; set; }
        public string Gyogyszer { get; set; }
        public string Jogcim { get; set; }
        public string Hatoanyag { get; set; }
        public string ATC { get; set; }
        public int Hataserosseg { get; set; }
        public string BeviteliMod { get; set; }
        public string JavNapiAdag { get; set; }
        public string BNO { get; set; }
        public int TamMertek { get; set; }
        public int EuIndPontSorsz { get; set; }
        public int KiemIndPontSorsz { get; set; }
        public bool MarkaMegjeloles { get; set; }
        public string NaploSzam { get; set; }
        public string SzakvelemenySzoveg { get; set; }
        public int EupontId { get; set; }
        /// <summary>
        /// The only nullable property here, so it alone can tell an unset value from zero, while
        /// the int properties start at 0 and the bool ones at false.
        /// </summary>
        public decimal? Id_egyseg { get; set; }
        public bool ReceptNelkuliLetrehozas { get; set; }
    }




}
