/*
 * Defines two data shapes: a criteria object carrying paging, sorting and filter values, and a
 * wide row type with one property per column plus three context values. Neither type has behavior,
 * so any filtering, paging or mapping happens in code that reads them. Nullable members let
 * callers leave a filter or column unset, while non-nullable ones fall back to 0 or false, and
 * strings to null.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;

namespace Elojegyzes.Models
{
    public class PrescriptionDrugCriteriaDto
    {
        /// <summary>
        /// Paging and sorting inputs; PageNumber and PageSize are plain ints with no range check,
        /// so 0 or negative values pass through unchanged, and TotalItemCount is settable rather
        /// than computed here.
        /// </summary>
        public int TotalItemCount { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
        public string SortingBy { get; set; }
        public bool IsSortingDescending { get; set; }

        /// <summary>
        /// String filters default to null; the nullable int and bool filters below use null for not
        /// set, so each bool? filter has three states: null, true and false.
        /// </summary>
        public string DrugFraction { get; set; }
        public string ATCFraction { get; set; }
        public int? EgyendId { get; set; }
        public int? FixId { get; set; }
        public int? Kategoria { get; set; }
        public string Agent { get; set; }
        public string DrugForm { get; set; }
        public string Distributor { get; set; }
        public string Pretence { get; set; }
        public bool? PublicMedicine { get; set; }
        public bool? IsAvailable { get; set; }
        public bool? Accident { get; set; }
        /// <summary>
        /// Orderable and TypeOfDrug start as empty lists so callers can Add without a null check,
        /// but the public setter can still replace either with null.
        /// </summary>
        public List<string> Orderable { get; set; } = new List<string>();
        public List<string> TypeOfDrug { get; set; } = new List<string>();
        /// <summary>
        /// Status and DrugId differ when unset: Status reads 0, DrugId reads null.
        /// </summary>
        public int Status { get; set; }
        public decimal? DrugId { get; set; }
    }

    public class Puphax_PrescriptionDrugDto
    {
        /// <summary>
        /// IsInfoView, BetegId and EsemenyId are non-nullable and default to false and 0; every
        /// other member of this class is nullable or a string that starts null.
        /// </summary>
        public bool IsInfoView { get; set; }
        public decimal BetegId { get; set; }
        public decimal EsemenyId { get; set; }
        public decimal? ID_GYOGYSZ { get; set; }
        public decimal? ID { get; set; }
        public int? KOZHID { get; set; }
        public string OEP_DAT { get; set; }
        public string SWITCH { get; set; }
        public string TIPUS { get; set; }
        public string OEP_TTT { get; set; }
        public string OEP_EAN { get; set; }
        public string OEP_TK { get; set; }
        public string TKTORLES { get; set; }
        public DateTime? TKTORLESDAT { get; set; }
        public string OEP_NEV { get; set; }
        public string OEP_KSZ { get; set; }
        public string OEP_ATC { get; set; }
        public string HATOANYAG { get; set; }
        public string ADAGMOD { get; set; }
        public int? ID_GYFORMA { get; set; }
        public string GYFORMA { get; set; }
        public string RENDELHET { get; set; }
        public int? EGYENID { get; set; }
        public string POTENCIA { get; set; }
        public decimal? OHATO_MENNY { get; set; }
        public decimal? HATO_MENNY { get; set; }
        public string HATO_EGYS { get; set; }
        public decimal? KISZ_MENNY { get; set; }
        public string KISZ_EGYS { get; set; }
        public decimal? DDD_MENNY { get; set; }
        public string DDD_EGYS { get; set; }
        public decimal? DDD_FAKTOR { get; set; }
        public decimal? DOT { get; set; }
        public decimal? OEP_TAR { get; set; }
        public decimal? OEP_NKAR { get; set; }
        public decimal? OEP_FAN { get; set; }
        public decimal? OEP_FAB { get; set; }
        public string OEP_AFA { get; set; }
        public decimal? NTK { get; set; }
        public string OEP_ITM { get; set; }
        public string OEP_JC1 { get; set; }
        public string OEP_JC2 { get; set; }
        public string OEP_JC3 { get; set; }
        public string OEP_JC4 { get; set; }
        public string OEP_JC5 { get; set; }
        public decimal? KGYKERET { get; set; }
        public decimal? EGYSEGAR { get; set; }
        public string NORM_TIP { get; set; }
        /// <summary>
        /// NORM_SZAZ holds a decimal and NORM_SZAZ_st a separate string; no code here converts
        /// between them, so setting one leaves the other unchanged. The EUEM_ and EUKIEM_ groups
        /// repeat this pattern.
        /// </summary>
        public decimal? NORM_SZAZ { get; set; }
        public string NORM_SZAZ_st { get; set; }
        public int? NORM_FIXID { get; set; }
        public decimal? NORM_REFNTK { get; set; }
        public decimal? OEP_INN { get; set; }
        public decimal? OEP_INB { get; set; }
        public decimal? NORM_TERDIJ { get; set; }
        public decimal? NTK_TD { get; set; }
        public decimal? NORM_MIHAID { get; set; }
        public decimal? NORM_MIHACEL { get; set; }
        public decimal? NORM_MIHASTAT { get; set; }
        public string EUEM_TIP { get; set; }
        public decimal? EUEM_SZAZ { get; set; }
        public string EUEM_SZAZ_st { get; set; }
        /// <summary>
        /// EUEM_FIXID is int?, like NORM_FIXID, while EUKIEM_FIXID below is decimal?, so code
        /// treating the three groups alike must convert between these types.
        /// </summary>
        public int? EUEM_FIXID { get; set; }
        public decimal? EUEM_REFNTK { get; set; }
        public decimal? OEP_EUN { get; set; }
        public decimal? OEP_EUB { get; set; }
        public decimal? EUEM_TERDIJ { get; set; }
        public decimal? NTK_EETD { get; set; }
        public string EUEM_PONTOK { get; set; }
        public string EUKIEM_TIP { get; set; }
        public decimal? EUKIEM_SZAZ { get; set; }
        public string EUKIEM_SZAZ_st { get; set; }
        public decimal? EUKIEM_FIXID { get; set; }
        public decimal? EUKIEM_REFNTK { get; set; }
        public decimal? OEP_EU100N { get; set; }
        public decimal? OEP_EU100B { get; set; }
        public decimal? EUKIEM_TERDIJ { get; set; }
        public decimal? NTK_EKTD { get; set; }
        public string EUKIEM_PONTOK { get; set; }
        public decimal? FORGALOMBAN { get; set; }
        public decimal? BESOROLAS { get; set; }
        public string PATIKA { get; set; }
        public string KIHI { get; set; }
        public string FELME { get; set; }
        public string EGYEDI { get; set; }
        public string OEP_ISO { get; set; }
        /// <summary>
        /// Name strings sit beside their id fields (FORGENGT_ID, FORGALMAZ_ID, BRAND_ID); each pair
        /// is set independently and nothing here keeps them in step.
        /// </summary>
        public string FORGENGT { get; set; }
        public int? FORGENGT_ID { get; set; }
        public string FORGALMAZ { get; set; }
        public int? FORGALMAZ_ID { get; set; }
        public string BRANDNEV { get; set; }
        public int? BRAND_ID { get; set; }
        public string KERESZTJELZES { get; set; }
        public string REGI_NEV { get; set; }
        public string ERV { get; set; }
        public string MAGI { get; set; }
        public string CSOPORT { get; set; }
        public decimal? ERTEK { get; set; }
        public decimal? VELEMENY { get; set; }
        public decimal? JAVASLATRA { get; set; }
        public decimal? JIDOKORLAT { get; set; }
        public decimal? KODSZAM { get; set; }
        public string PERJEL { get; set; }
        /// <summary>
        /// FI_KEZELO is int? here but a non-nullable decimal in GYFEL_OEPClass, so copying between
        /// the two needs a conversion and a choice for null.
        /// </summary>
        public int? FI_KEZELO { get; set; }
        public string MAGI1 { get; set; }
        public string MAGI2 { get; set; }
        public string MAGI3 { get; set; }
        public decimal? ADAG_MENNY { get; set; }
        public string ADAG_EGYS { get; set; }
        /// <summary>
        /// MOD_SOR, TOLT_SOR and TOLT_SZOV share names and string type with properties of
        /// GYFEL_OEPClass.
        /// </summary>
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SZOV { get; set; }
        public string EESZT_KULDES { get; set; }
        public int? ID_OEP { get; set; }
        public decimal? PARENT_ID { get; set; }
        /// <summary>
        /// ERV_KEZD and ERV_VEGE are independent nullable dates; nothing here checks that the start
        /// is before the end or that either is present.
        /// </summary>
        public DateTime? ERV_KEZD { get; set; }
        public DateTime? ERV_VEGE { get; set; }
        public string HELYETTESITH { get; set; }
        public string OLDALISAG { get; set; }
        public string TOBBLGAR { get; set; }
        public decimal? KIHIRDETES_ID { get; set; }
        public DateTime? BEJEGYZES_DT { get; set; }
        public DateTime? TORLES_DT { get; set; }
        public string MEGISMERHETOSEG { get; set; }
        public string MUVELETI_KOD { get; set; }
        public string TERMEKKOD { get; set; }
        public string DOBAZON { get; set; }
    }
}
