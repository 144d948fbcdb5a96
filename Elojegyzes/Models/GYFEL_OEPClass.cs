/*
 * Carries one flat record as public get/set properties with no methods, constructor or validation,
 * so any rule about allowed values lives in the code that fills or reads it. Nullability splits
 * the members: ID_GYFEL_OEP, FI_GYOGYSZ, FI_BETEG, FI_HISTORY, FI_KEZELO, DBSZAM and FELIRVA are
 * non-nullable value types. Every other member is a nullable value or a string? that stays null
 * until assigned.
 */
using System;

namespace Elojegyzes.Models
{
    public class GYFEL_OEPClass
    {
        /// <summary>
        /// Non-nullable decimal: a new instance reads 0 here, not null, so a record whose key was
        /// never set cannot be found with a null check.
        /// </summary>
        public decimal ID_GYFEL_OEP { get; set; }
        public decimal FI_GYOGYSZ { get; set; }
        public decimal FI_BETEG { get; set; }
        public decimal FI_HISTORY { get; set; }
        public decimal FI_KEZELO { get; set; }
        public decimal? FI_SZAKVELEMENY { get; set; }
        public string? CSOMAGOLAS { get; set; }
        public decimal DBSZAM { get; set; }
        public string? DOZIS { get; set; }
        /// <summary>
        /// FELIRVA is a non-nullable DateTime, so an unset value reads as DateTime.MinValue rather
        /// than null; every other date in this class is nullable.
        /// </summary>
        public DateTime FELIRVA { get; set; }
        public string? JOGCIM { get; set; }
        public string? HELYETTESITHETO { get; set; }
        public string? KOD { get; set; }
        public string? TAROLT { get; set; }
        public decimal? ADAG1 { get; set; }
        public decimal? ADAG2 { get; set; }
        public string? bnokod { get; set; }
        public string? SZAKV_PECSET { get; set; }
        public DateTime? SZAKV_DATUM { get; set; }
        public string? MOJ_ANTSZ { get; set; }
        public string? TOROLT { get; set; }
        public string? FI_CSOPORT { get; set; }
        public DateTime? MEDDIG_SZEDI { get; set; }
        public string? naploszam { get; set; }
        public decimal? FI_KEZELOORVOS { get; set; }
        public string? CEG { get; set; }
        public string? KIHI { get; set; }
        /// <summary>
        /// NETTO and BRUTTO, like the LEGOLCSOBB and EREDETI pairs below, are separate nullable
        /// decimals; nothing here derives one from the other or keeps them consistent.
        /// </summary>
        public decimal? NETTO { get; set; }
        public decimal? BRUTTO { get; set; }
        public decimal? LEGOLCSOBBID { get; set; }
        public decimal? LEGOLCSOBBNETTO { get; set; }
        public decimal? LEGOLCSOBBBRUTTO { get; set; }
        public string? FELMENTVE { get; set; }
        public decimal? NAPOKSZAMA { get; set; }
        public string? SZAKJAV_SORSZAM { get; set; }
        public DateTime? KIVALTHATO { get; set; }
        public string? KOZGY_SZAM { get; set; }
        public DateTime? ERV_DATUM { get; set; }
        public DateTime? SZAKV_DATUM_VEGE { get; set; }
        public decimal? EREDETINETTO { get; set; }
        public decimal? EREDETIBRUTTO { get; set; }
        public string? TORZSTIPUS { get; set; }
        public string? AZONOSITO { get; set; }
        public decimal? afakulcs { get; set; }
        public decimal? tech { get; set; }
        public string? idegen { get; set; }
        public string? MOD_SOR { get; set; }
        public string? TOLT_SOR { get; set; }
        public string? TOLT_SZOV { get; set; }
        public DateTime? SZAKV_LEJARAT_IDEGEN { get; set; }
        public string? SZAKV_NAPLO { get; set; }
        public string? EXTRA_BNO { get; set; }
        public string? E_TIPUS { get; set; }
        public string? speci { get; set; }
        public DateTime? NYOMTATVA { get; set; }
        public string? archiv { get; set; }
        public decimal? FI_SZOC_GYOGYSZ_KEZELES { get; set; }
        public string? UTASITAS { get; set; }
        public decimal? ADAG_NAPONTA { get; set; }
        public decimal? FI_GYFEL_GYSE { get; set; }
    }
}
