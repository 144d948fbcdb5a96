namespace Elojegyzes.Models;
/// <summary>
/// Egyszerű adat-rekordok a szerver-oldali modellhez (háttér és middleware)
/// </summary>
public partial class Model
{
    /// <summary>
    /// Kezelő nevének és esetleges előjegyzésének lekérdezése a bejelentő azonosító alapján
    /// </summary>
    /// <param name="Id">Bejelentő azonosító</param>
    /// <param name="BelepoKod">BELEPOKOD (barcode)</param>
    /// <param name="Nev">Kezelő beteg neve</param>
    /// <param name="Elojegyz">Előjegyzés</param>
    /// <param name="Jel">Pirossal (?) megjelenítés jele</param>
    public record KezeloElojegyzKerRec(
        decimal Id,
        string? BelepoKod,
        string Nev,
        string Elojegyz,
        bool Jel);
    /// <summary>
    /// Egy sor az előjegyzési listából a DB-ből
    /// </summary>
    /// <param name="Id">Előjegyzés Id</param>
    /// <param name="Kezd">Kezdet</param>
    /// <param name="Vege">Vége</param>
    /// <param name="Taj">TAJ</param>
    /// <param name="BetegNev">Teljes név</param>
    /// <param name="SzulDat">Születési dátum</param>
    /// <param name="Tel">Telefonszám</param>
    /// <param name="Email">Email</param>
    /// <param name="Vizsg">Vizsgálat (Fv_V_JELLEG_RES)</param>
    /// <param name="Orvos">Előjegyzett orvos</param>
    /// <param name="Szoba">Helység</param>
    /// <param name="Perc">Időtartalom (perc)</param>
    /// <param name="Id_Rend_Fo">Beteg azonosító</param>
    public record ElojegyzListaRec(
        decimal Id,
        DateTime Kezd,
        DateTime Vege,
        string? Taj,
        string? BetegNev,
        DateTime? SzulDat,
        string? Tel,
        string? Email,
        string Vizsg,
        string Orvos,
        string Szoba,
        int Perc,
        int Id_Rend_Fo);
    /// <summary>
    /// Unlike the records in this file, this is a mutable class with a parameterless constructor
    /// and a settable property, so it can be filled one property at a time.
    /// </summary>
    public class IdClass
    {
        /// <summary>
        /// Null when no id is given, so callers must check for a value before use. It is an int, so
        /// it can't hold every value the decimal Id fields of the records above can. Anything past
        /// 2,147,483,647 does not fit.
        /// </summary>
        public int? Id { get; set; }
    }
    /// <summary>
    /// Same shape as IdClass, but the id is kept as text, so nothing here limits its range.
    /// </summary>
    public class IdClassH
    {
        /// <summary>
        /// Null when absent. No length or format check is made here, so any conversion to a number
        /// is up to the caller.
        /// </summary>
        public string? Id { get; set; }
    }
    /// <summary>
    /// Bővített beteg-history lekérdezés return-record-ja
    /// </summary>
    /// <param name="Id_history">ID_HISTORY</param>
    /// <param name="histlezarva">HISTLEZARVA -- alternatív, memóriában számolt lezárvalét jelző char</param>
    /// <param name="histtipus">HISTTIPUS -- Vizsgálat típusa</param>
    public record ShortHistory(
        decimal Id_history,
        string? histlezarva,
        string? histtipus);

    /// <summary>
    /// Beteg-History lekérdezéssel kapott rekord
    /// </summary>
    public record HistoryRec(
        decimal ID_HISTORY,
        decimal FI_BETEG,
        decimal FI_EGYSEG,
        decimal? FI_KEZELOORVOS,
        decimal FI_FELVIVO,
        decimal? FI_LEZARO,
        decimal? FI_BEKULDO,
        string? HISTTIPUS,
        DateTime ERKEZESIDO,
        DateTime? TAVOZASIDO,
        string? HISTLEZARVA,
        string? MEGJEGYZES,
        decimal FI_KEZELO,
        DateTime MODDATUM,
        string? BIZALMAS,
        decimal? FI_BEKORV,
        decimal? FI_HBCS,
        decimal? FI_FO_BNO,
        decimal? FI_HBCS_BEOLV,
        DateTime? VARHATO_TAV,
        decimal? FI_HBCS_GYOGYI,
        string? NAPLO,
        decimal? FI_OJOTE,
        decimal? FI_RTERDIJ,
        DateTime? BEUT_KELTE,
        DateTime? ELOJEGYZ_DATUM,
        string? SEPCI,
        string? SPECI,
        string? RTERDIJ_KODOK,
        string? LELETEZVE,
        decimal? FI_MODOSITO,
        decimal? OLD_ID,
        decimal? FI_MUNKAADO,
        string? FI_FE_V_JELLEG_TIPKOD,
        decimal? FI_BEOSZTAS,
        string? FI_SZAKMA,
        decimal? FI_KEZELOORVOS_2,
        decimal? ELO_SORSZ,
        decimal? FI_NOVER,
        decimal? FI_LEZARO_ORVOS,
        decimal? FI_LEZARO_NOVER,
        string? PUBLIKALANDO,
        string? PUBLIKALT,
        string? CATO,
        string? FI_SBO_FELV_JELLEG,
        string? FI_SBO_KISERO_SZEMELY,
        string? FI_SBO_BETEG_STATUSZA,
        string? status,
        string? erad_kesz,
        string? KORLAP_ATADVA,
        string? LELEGEZTETTVE,
        decimal? FI_KEZELOSZOBA,
        DateTime? MINTAVETEL_DATUM,
        string? NET_KOD,
        string? PIC_ID);
}
