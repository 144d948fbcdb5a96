/*
 * Holds one mutable set of values as plain get/set properties, with no constructor, validation or
 * logic, so callers can fill or change any member in any order. It combines two nested objects, a
 * FeszMunkavallaloRec brought in by the using directive and a Puphax_PrescriptionDrugDto, with
 * flat strings, numbers, flags and dates. Unset members keep the language defaults: null for
 * strings and objects, 0 for numbers, false for flags and DateTime.MinValue for dates.
 */
using Elojegyzes.Models.Fesz;

namespace Elojegyzes.Models
{
    public class GYSEAdagolasClass
    {
        /// <summary>
        /// This property and ValasztottGyogysz are reference types, so both stay null until
        /// assigned, and code that reads their members must set them first.
        /// </summary>
        public FeszMunkavallaloRec Dolgozo { get; set; }
        public string LifespanAgeDto { get; set; }
        public Puphax_PrescriptionDrugDto ValasztottGyogysz { get; set; }

        public string EgyediMeret { get; set; }
        public string TermTipus { get; set; }
        public string GyseMeret { get; set; }
        /// <summary>
        /// An int that is never set reads as 0, the same as an explicit 0, so a zero value can't
        /// show whether it was assigned.
        /// </summary>
        public int KihordIdo { get; set; }
        public string Oldalisag { get; set; }
        public string TestTajek { get; set; }
        public int KolcsIdo { get; set; }
        public string SerialNumber { get; set; }
        public string NeakEll { get; set; }
        public string UtasitBeteg { get; set; }
        public string UtasitKiado { get; set; }
        public string IndokNemHely { get; set; }
        public string TobbletIndok { get; set; }
        public string AllapotValt { get; set; }
        public string MeretValt { get; set; }
        public string FelhasznUtasitas { get; set; }
        public int Gyakorisag1 { get; set; }
        public int Gyakorisag2 { get; set; }
        public string GyakorisagMerteke { get; set; }
        /// <summary>
        /// The identifiers are non-nullable decimals, so an id that is never set reads as 0 rather
        /// than null.
        /// </summary>
        public decimal EsemenyId { get; set; }
        public decimal BetegId { get; set; }
        public decimal EgysegId { get; set; }
        public string Jogcim { get; set; }
        public string BnoKod { get; set; }
        /// <summary>
        /// This date is non-nullable, so one that is never set reads as DateTime.MinValue instead
        /// of null, and every other DateTime property in this class works the same way.
        /// </summary>
        public DateTime KiallitasDatum { get; set; }
        public DateTime KivlthKezdDatum { get; set; }
        public DateTime KivlthVegeDatum { get; set; }
        public string VenyirasTipus { get; set; }
        public string Helyettesitheto { get; set; }
        /// <summary>
        /// This flag defaults to false, so an unset flag looks the same as an explicit false, and
        /// Hosszabitott works the same way.
        /// </summary>
        public bool Rendszeres { get; set; }
        public string NemHelyettIndok { get; set; }
        public int FelirtMennyiseg { get; set; }
        public string KiszerelesMennyisegEgyseg { get; set; }
        public string Adagolas { get; set; }
        public string OvosUtasitas { get; set; }
        public string Megjegyz { get; set; }
        public DateTime EllatottKezd { get; set; }
        public DateTime EllatottVege { get; set; }
        public int EllatottNapok { get; set; }
        public bool Hosszabitott { get; set; }
        public int SzakvelemenyId { get; set; }
        public string SzakorvPecsetszam { get; set; }
        public DateTime SzakvelemenyDatum { get; set; }
        public string Igazolvany { get; set; }
        public string IgazolvanyErtek { get; set; }
        public string IgazolvanyErvTipus { get; set; }
        public DateTime IgazolvanyErvDatum { get; set; }
        public DateTime IgazolvanyErvDatumVege { get; set; }
        public decimal Napiszam { get; set; }
        public string Naploszam { get; set; }
        public string PatientStatement { get; set; }
    }
}
