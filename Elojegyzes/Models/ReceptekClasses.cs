
/*
 * Mutable model classes with public setters and no validation. One wraps a list of KorabbiGYSEkRec
 * with two decimal ids and a closed flag. One copies the six search fields of GyKeresCriteria
 * through its constructor. The last gathers a chosen Puphax_PrescriptionDrugDto with ids, dates,
 * quantities and flags.
 */
namespace Elojegyzes.Models
{
    public class KorabbiGYSEClass
    {
		/// <summary>
		/// Nothing initializes this list, and the empty constructor sets nothing, so it stays null
		/// until assigned and must be checked before iterating.
		/// </summary>
		public List<KorabbiGYSEkRec> korabbiGYSEkRecs { get; set; }
        public decimal beteg { get; set; }
        public decimal history { get; set; }
		public bool LezartEsemeny { get; set; } 
        public KorabbiGYSEClass() { }
    }

   
    public class Gykeres
    {
        /// <summary>
        /// Parameters match GyKeresCriteria's members in name, type and order, so a record's values
        /// pass straight through; no argument is checked and every one may be null.
        /// </summary>
        public Gykeres(string? Pretence, string? PublicMedicine, string? IsAvailable, DateTime? VersionOfPuphax, string? DrugFraction, string? ATCFraction)
        {
            this.Pretence = Pretence;
            this.PublicMedicine = PublicMedicine;
            this.IsAvailable = IsAvailable;
            this.VersionOfPuphax = VersionOfPuphax;
            this.DrugFraction = DrugFraction;
            this.ATCFraction = ATCFraction;
        }

        public string? Pretence { get; set; }

        public string? PublicMedicine { get; set; }

        public string? IsAvailable { get; set; }

        public DateTime? VersionOfPuphax { get; set; }

        public string? DrugFraction { get; set; }

        public string? ATCFraction { get; set; }

    }

    public class ReceptAdagolasClass
    {
        /// <summary>
        /// Reference and string properties here start as null because nothing initializes them,
        /// while numeric and bool properties start at zero or false.
        /// </summary>
        public Puphax_PrescriptionDrugDto ValasztottGyogysz { get; set; }
        public decimal EsemenyId { get; set; }
        public decimal BetegId { get; set; }
        public decimal EgysegId { get; set; }
        public string Jogcim { get; set; }
        public string BnoKod { get; set; }
        /// <summary>
        /// The nullable dates stay null when unset rather than defaulting to DateTime.MinValue.
        /// </summary>
        public DateTime? KiallitasDatum { get; set; }
        public DateTime? KivlthKezdDatum { get; set; }
        public DateTime? KivlthVegeDatum { get; set; }
        public string VenyirasTipus { get; set; }
        public bool Helyettesitheto { get; set; }
        public bool Rendszeres { get; set; }
        public string NemHelyettIndok { get; set; }
        public int FelirtMennyiseg { get; set; }
        public string KiszerelesMennyisegEgyseg { get; set; }
        public string Adagolas { get; set; }
        public string OvosUtasitas { get; set; }
        public string Megjegyz { get; set; }
        public DateTime? EllatottKezd { get; set; }
        public DateTime? EllatottVege { get; set; }
        public int EllatottNapok { get; set; }
        public bool Hosszabitott { get; set; }
        /// <summary>
        /// SzakvelemenyId is int? while the other ids in this class are decimal, so mixing them
        /// needs a conversion.
        /// </summary>
        public int? SzakvelemenyId { get; set; }
        public string SzakorvPecsetszam { get; set; }
        public DateTime? SzakvelemenyDatum { get; set; }
        public string Igazolvany { get; set; }
        public string IgazolvanyErtek { get; set; }
        public string IgazolvanyErvTipus { get; set; }
        public DateTime? IgazolvanyErvDatum { get; set; }
        public DateTime? IgazolvanyErvDatumVege { get; set; }
        public decimal Napiszam { get; set; }
        public bool SzakvelLetrehozhato { get; set; }
    }
}
