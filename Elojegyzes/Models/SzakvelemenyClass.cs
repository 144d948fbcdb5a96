/*
 * Mutable holder of settable properties with no behaviour; its non-nullable strings and the
 * Puphax_PrescriptionDrugDto property have no initializer, so a new instance holds null in them
 * until they are assigned.
 */
namespace Elojegyzes.Models
{
    public class SzakvelemenyClass
    {
        public bool TobbIndikaciosPont { get; set; }
        public int BetegId { get; set; }



        public Puphax_PrescriptionDrugDto ValasztottGyogysz { get; set; }
        /// <summary>
        /// Unset DateTime properties hold DateTime.MinValue, not null, so callers cannot test them
        /// for absence with null.
        /// </summary>
        public DateTime SzakvelemenyKiallitasDatum { get; set; }
        public DateTime ErvenyessegKezd { get; set; }
        public DateTime ErvenyessegVege { get; set; }
        public string SzakFelvitelTipus { get; set; }
        public string Kezelo { get; set; }
        public string SzakorvPecsetszam { get; set; }
        public string? SzakorvMobil { get; set; }
        public string? Intezmeny { get; set; }
        public string? Egyseg { get; set; }
        public string Gyogyszer { get; set; }
        public string? Jogcim { get; set; }
        public string? Hatoanyag { get; set; }
        public string? ATC { get; set; }
        /// <summary>
        /// Unassigned int properties here default to 0 rather than null.
        /// </summary>
        public int Hataserosseg {  get; set; }
        public string? BeviteliMod { get; set; }
        public string? JavNapiAdag { get; set; }
        public string? BNO { get; set; }
        public int TamMertek { get; set; }
        public int EuIndPontSorsz { get; set; }
        public int KiemIndPontSorsz { get; set; }
        public bool MarkaMegjeloles { get; set; }
        public string? NaploSzam { get; set; }
        public string SzakvelemenySzoveg { get; set; }
        public int EupontId { get; set; }
        /// <summary>
        /// Nullable, so absence shows as null, unlike the int BetegId, which reads 0 when unset.
        /// </summary>
        public decimal? Id_egyseg { get; set; }

        public bool ReceptNelkuliLetrehozas { get; set; }
    }
}
