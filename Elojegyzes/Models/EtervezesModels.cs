/*
 * Search filters and small records for lookup screens. Two positional records describe restriction
 * codes and the links to them. The remaining classes are mutable holders of optional filter
 * values, and Comm wraps a single text. None has behaviour, so the filtering rules belong to the
 * code that reads them.
 */
namespace Elojegyzes.Models
{
    #region HELPEREK

    /// <summary>
    /// Eeszt jogosultsági korlátozás kód rekord
    /// </summary>
    public record EesztJogsiKorlKodRec(decimal Id_Ven_Korlkod, string Kod, string Megnevezes, bool selectedKorl);
    /// <summary>
    /// This has only an empty constructor and no members, so instances carry no data.
    /// </summary>
    public class FeszModel
    {
        public FeszModel()
        {

        }
    }
    /// <summary>
    /// Eeszt jogosultsági korlátozás rekord
    /// </summary>
    public record EesztJogsiKorlRec(decimal Id_Ven_Korlatozas, decimal Fi_Ven, decimal Fi_Ven_Korlkod);



    /// <summary>
    /// Szoveg is non-nullable with no initializer, so it is null until set.
    /// </summary>
    public class Comm
    {

        public string Szoveg { get; set; }
    }

    public partial class SearchPropFesz
    {
        public string? Taj { get; set; }
        public string? Nev { get; set; }
        public string? Tel { get; set; }
        public string? Email { get; set; }
        public DateTime? SzulDate { get; set; }
        public string? Tszam { get; set; }
        public string? Palyazo { get; set; }
        /// <summary>
        /// Fesz típus a kereséshez
        /// </summary>
        public string? tipus { get; set; }
    }

    /// <summary>
    /// Kezd and Vege are non-nullable, so an unset range reads as DateTime.MinValue rather than
    /// null, and nothing here checks that Kezd precedes Vege.
    /// </summary>
    public class RecepcioSearchPropFesz
    {
        public DateTime Kezd { get; set; }
        public DateTime Vege { get; set; }
        public string? Orvos { get; set; }
        public string? Egyseg { get; set; }
        public string? Vizsg { get; set; }
    }

    public class SearchBetegMkhely
    {
        public string? Taj { get; set; }
        public string? Nev { get; set; }
        public DateTime? SzulDate { get; set; }
        /// <summary>
        /// The ID filters are nullable decimals, so an unchosen one stays null instead of 0.
        /// </summary>
        public decimal? ID_MUNKAADO { get; set; }
        public decimal? ID_TELEPHELY { get; set; }
        public decimal? ID_UZEM { get; set; }
        public decimal? ID_MUNKAKOR { get; set; }
        public string? TORZSSZAM { get; set; }
        public string? PALYAZOSZAM { get; set; }

    }
    #endregion
}
