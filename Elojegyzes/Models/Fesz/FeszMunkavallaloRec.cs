/*
 * Describes one row of auto-properties, some of which carry data-annotation attributes checked by
 * System.ComponentModel.DataAnnotations validation. Properties without attributes accept any
 * value, including null.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Models.Fesz
{
    public partial class FeszMunkavallaloRec
    {
        /// <summary>
        /// Because decimal can never be null, [Required] is satisfied by every value here,
        /// including 0.
        /// </summary>
        [Required]
        public decimal ID_MUNKAVALLALO { get; set; }
        /// <summary>
        /// TAJ must be non-null and, under Required's default, neither empty nor whitespace-only.
        /// StringLength(11) then caps it at 11 characters, so a 12-character entry fails with the
        /// default length message rather than the custom one.
        /// </summary>
        [Required(ErrorMessage = "Az 'TAJ' kötelező adat!"), StringLength(11)]
        public string TAJ { get; set; }
        /// <summary>
        /// StringLength sets only a maximum, so null or empty values pass, while a NEV of 41
        /// characters fails.
        /// </summary>
        [StringLength(40)]
        public string NEV { get; set; }
        [StringLength(40)]
        public string SZULHELY { get; set; }
        [Required(ErrorMessage = "Az 'Anyja neve' kötelező adat!"), StringLength(40)]
        public string ANYJANEVE { get; set; }
        [StringLength(40)]
        public string SZULNEV { get; set; }
        /// <summary>
        /// NEME has no attributes, so any string or null is accepted.
        /// </summary>
        public string NEME { get; set; }
        [StringLength(40)]
        public string TELEFON1 { get; set; }
        [StringLength(40)]
        public string TELEFON2 { get; set; }
        [StringLength(60)]
        public string EMAIL1 { get; set; }
        [StringLength(60)]
        public string EMAIL2 { get; set; }
        [StringLength(40)]
        public string ALVAROS { get; set; }
        [StringLength(120)]
        public string ALCIM { get; set; }
        [StringLength(40)]
        public string IDVAROS { get; set; }
        [StringLength(120)]
        public string IDCIM { get; set; }
        public string ANAMNEZIS_APA { get; set; }
        public string ANAMNEZIS_ANYA { get; set; }
        public string ANAMNEZIS_TESTVER { get; set; }
        public string JOGOSITVANY { get; set; }
        public string KATOMAI_SZOLG { get; set; }
        public decimal? FI_IRSZ_ALL { get; set; }
        public decimal? FI_IRSZ_ID { get; set; }
        public decimal? FI_BETEG { get; set; }
        public decimal? OORSZI_SZAZ { get; set; }
        public string REHAB { get; set; }
        public DateTime? KILEPES { get; set; }
        public DateTime? BELEPES { get; set; }
        /// <summary>
        /// Required on a nullable DateTime rejects null. The display format writes year, month and
        /// day as 4, 2 and 2 digits, and each slash becomes the current culture's date separator.
        /// Because ApplyFormatInEditMode is true, the same format is used in edit fields too.
        /// </summary>
        [Required(ErrorMessage = "Az 'Születési dátum' kötelező adat!"), DataType(DataType.Date)]
        [DisplayFormat(DataFormatString = "{0:yyyy/MM/dd}", ApplyFormatInEditMode = true)]
        public DateTime? SZULDAT { get; set; }
        public DateTime? OORSZI_DATUM { get; set; }
        [StringLength(60)]
        public string ANTI_HB { get; set; }
        public string ANAMNEZIS_APA_HALOTT { get; set; }
        public string ANAMNEZIS_ANYA_HALOTT { get; set; }
        public string ANAMNEZIS_TESTVER_HALOTT { get; set; }
        [StringLength(8)]
        public string torzsszam { get; set; }
        public string anamn_megj { get; set; }
        public decimal? FI_CSALALL { get; set; }
        [StringLength(30)]
        public string PALYAZOSZAM { get; set; }
        public string ANAMNEZIS_CSALAD { get; set; }
        public string ANAMNEZIS_CSALAD_HALOTT { get; set; }
        public string AZ_KOD { get; set; }
        [StringLength(60)]
        public string IGAZOLVANY { get; set; }
        public int? FI_IGAZOLVANY_TIPUS { get; set; }
        public string FI_ORSZAG { get; set; }
        public string FI_TAJTIP { get; set; }
        public string HMEGJ { get; set; }
    } 
}
