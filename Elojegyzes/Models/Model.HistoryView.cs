/*
 * Adds three nested data shapes to the partial class Model and holds no logic of its own. The
 * first is a positional record of nullable decimal and string fields. The second is a mutable
 * class with many settable properties that mixes required and nullable values. The third is a
 * small class carrying one text value with a display label.
 */
using Elojegyzes.Models;
using System.ComponentModel.DataAnnotations;
using static Elojegyzes.Models.Model;

namespace Elojegyzes.Models;
public partial class Model
{

    /// <summary>
    /// Positional record, so its members are init-only and equality compares every field by value.
    /// Callers building it positionally must follow this parameter order exactly. Id_history is the
    /// only non-nullable decimal.
    /// </summary>
    public record HistoryViewRec(
        decimal Id_history,
        decimal? Fi_beteg,
        string Betegnev,
        string Taj,
        DateTime? Szuldat,

        decimal? Fi_egyseg,
        string Egysegnev,
        string Belsokod,

        decimal? fi_kezelo,
        string Kezelonev,
        string Belepokod,

        decimal? Fi_kezeloorvos,
        string Orvosnev,
        string Orvoskod,

        decimal? Fi_bekuldo,
        string Bekukdonev,
        string Bekoldokod,

        decimal? Naploszam,
        string Kotet
    );

    /// <summary>
    /// Mutable counterpart with settable properties. When left unset, non-nullable decimal members
    /// read as 0 and non-nullable DateTime members read as DateTime.MinValue, whereas nullable
    /// members read as null.
    /// </summary>
    public class HistoryClass_
    {
        public decimal ID_HISTORY { get; set; }
        public decimal FI_BETEG { get; set; }
        public decimal FI_EGYSEG { get; set; }
        public decimal? FI_KEZELOORVOS { get; set; }
        public decimal FI_FELVIVO { get; set; }
        public decimal? FI_LEZARO { get; set; }
        public decimal? FI_BEKULDO { get; set; }
        /// <summary>
        /// Nothing here assigns the string properties, so each stays null until a caller sets it.
        /// </summary>
        public string HISTTIPUS { get; set; }
        public DateTime ERKEZESIDO { get; set; }
        public DateTime? TAVOZASIDO { get; set; }
        public string HISTLEZARVA { get; set; }
        public string MEGJEGYZES { get; set; }
        public decimal FI_KEZELO { get; set; }
        public DateTime MODDATUM { get; set; }
        public string BIZALMAS { get; set; }
        public decimal? FI_BEKORV { get; set; }
        public decimal? FI_HBCS { get; set; }
        public decimal? FI_FO_BNO { get; set; }
        public decimal? FI_HBCS_BEOLV { get; set; }
        public DateTime? VARHATO_TAV { get; set; }
        public decimal? FI_HBCS_GYOGYI { get; set; }
        public string NAPLO { get; set; }
        public decimal? FI_OJOTE { get; set; }
        public decimal? FI_RTERDIJ { get; set; }
        public DateTime? BEUT_KELTE { get; set; }
        public DateTime? ELOJEGYZ_DATUM { get; set; }
        public string SEPCI { get; set; }
        public string SPECI { get; set; }
        public string RTERDIJ_KODOK { get; set; }
        public string LELETEZVE { get; set; }
        public decimal? FI_MODOSITO { get; set; }
        public decimal? OLD_ID { get; set; }
        public decimal? FI_MUNKAADO { get; set; }
        public string FI_FE_V_JELLEG_TIPKOD { get; set; }
        public decimal? FI_BEOSZTAS { get; set; }
        public string FI_SZAKMA { get; set; }
        public decimal? FI_KEZELOORVOS_2 { get; set; }
        public decimal? ELO_SORSZ { get; set; }
        public decimal? FI_NOVER { get; set; }
        public decimal? FI_LEZARO_ORVOS { get; set; }
        public decimal? FI_LEZARO_NOVER { get; set; }
        public string PUBLIKALANDO { get; set; }
        public string PUBLIKALT { get; set; }
        public string CATO { get; set; }
        public string FI_SBO_FELV_JELLEG { get; set; }
        public string FI_SBO_KISERO_SZEMELY { get; set; }
        public string FI_SBO_BETEG_STATUSZA { get; set; }
        public string status { get; set; }
        public string erad_kesz { get; set; }
        public string KORLAP_ATADVA { get; set; }
        public string LELEGEZTETTVE { get; set; }
        public decimal? FI_KEZELOSZOBA { get; set; }
        public DateTime? MINTAVETEL_DATUM { get; set; }
        public string NET_KOD { get; set; }
        public string PIC_ID { get; set; }
    }

    public class QRCodeModel
    {
        /// <summary>
        /// The Display attribute gives data-annotation-aware UI code the label to show for
        /// QRCodeText in place of the property name.
        /// </summary>
        [Display(Name = "Enter QRCode Text")]
        public string QRCodeText { get; set; }
    }
}
