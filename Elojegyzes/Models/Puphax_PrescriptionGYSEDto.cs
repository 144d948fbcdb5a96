/*
 * Holds one flat row of fields as a pure property bag with no methods, so other code sets every
 * value. Nearly every property is nullable, so an absent value maps to null rather than a type
 * default. Only ID_GYOGYSZ, ID and AlreadyOnPresc are non-nullable, so they always carry a value.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Elojegyzes.Models;

public class Puphax_PrescriptionGYSEDto
{
    /// <summary>
    /// This is non-nullable, so it reads 0 when never set, and a zero here looks the same as a
    /// missing value.
    /// </summary>
    public int ID_GYOGYSZ { get; set; }
    /// <summary>
    /// This also defaults to 0. With ID_GYOGYSZ, it is one of the only two integer fields that is
    /// never null.
    /// </summary>
    public int ID { get; set; }
    public int? KOZHID { get; set; }
    public string? OEP_DAT { get; set; }
    public string? SWITCH { get; set; }
    public string? TIPUS { get; set; }
    public string? OEP_TTT { get; set; }
    public string? OEP_EAN { get; set; }
    public string? OEP_TK { get; set; }
    public string? TKTORLES { get; set; }
    /// <summary>
    /// DateTime? fields like this one stay null when no date is given, so callers must check
    /// HasValue before reading the date.
    /// </summary>
    public DateTime? TKTORLESDAT { get; set; }
    public string? OEP_NEV { get; set; }
    public string? OEP_KSZ { get; set; }
    public string? OEP_ATC { get; set; }
    public string? HATOANYAG { get; set; }
    public string? ADAGMOD { get; set; }
    public int? ID_GYFORMA { get; set; }
    public string? GYFORMA { get; set; }
    public string? RENDELHET { get; set; }
    public int? EGYENID { get; set; }
    public string? POTENCIA { get; set; }
    /// <summary>
    /// The amounts from here on are decimal?, so arithmetic on them uses lifted operators and gives
    /// null if either side is null; for example, a null value times 2 gives null, not 0.
    /// </summary>
    public decimal? OHATO_MENNY { get; set; }
    public decimal? HATO_MENNY { get; set; }
    public string? HATO_EGYS { get; set; }
    public decimal? KISZ_MENNY { get; set; }
    public string? KISZ_EGYS { get; set; }
    public decimal? DDD_MENNY { get; set; }
    public string? DDD_EGYS { get; set; }
    public decimal? DDD_FAKTOR { get; set; }
    public decimal? DOT { get; set; }
    public decimal? OEP_TAR { get; set; }
    public decimal? OEP_NKAR { get; set; }
    public decimal? OEP_FAN { get; set; }
    public decimal? OEP_FAB { get; set; }
    public string? OEP_AFA { get; set; }
    public decimal? NTK { get; set; }
    public string? OEP_ITM { get; set; }
    public string? OEP_JC1 { get; set; }
    public string? OEP_JC2 { get; set; }
    public string? OEP_JC3 { get; set; }
    public string? OEP_JC4 { get; set; }
    public string? OEP_JC5 { get; set; }
    public decimal? KGYKERET { get; set; }
    public decimal? EGYSEGAR { get; set; }
    public string? NORM_TIP { get; set; }
    public decimal? NORM_SZAZ { get; set; }
    /// <summary>
    /// NORM_FIXID and EUEM_FIXID are int?, but EUKIEM_FIXID is decimal?, so copying a value from
    /// that one into an int field needs an explicit conversion.
    /// </summary>
    public int? NORM_FIXID { get; set; }
    public decimal? NORM_REFNTK { get; set; }
    public decimal? OEP_INN { get; set; }
    public decimal? OEP_INB { get; set; }
    public decimal? NORM_TERDIJ { get; set; }
    public decimal? NTK_TD { get; set; }
    public decimal? NORM_MIHAID { get; set; }
    public decimal? NORM_MIHACEL { get; set; }
    public decimal? NORM_MIHASTAT { get; set; }
    public string? EUEM_TIP { get; set; }
    public decimal? EUEM_SZAZ { get; set; }
    public int? EUEM_FIXID { get; set; }
    public decimal? EUEM_REFNTK { get; set; }
    public decimal? OEP_EUN { get; set; }
    public decimal? OEP_EUB { get; set; }
    public decimal? EUEM_TERDIJ { get; set; }
    public decimal? NTK_EETD { get; set; }
    public string? EUEM_PONTOK { get; set; }
    public string? EUKIEM_TIP { get; set; }
    public decimal? EUKIEM_SZAZ { get; set; }
    public decimal? EUKIEM_FIXID { get; set; }
    public decimal? EUKIEM_REFNTK { get; set; }
    public decimal? OEP_EU100N { get; set; }
    public decimal? OEP_EU100B { get; set; }
    public decimal? EUKIEM_TERDIJ { get; set; }
    public decimal? NTK_EKTD { get; set; }
    public string? EUKIEM_PONTOK { get; set; }
    public decimal? FORGALOMBAN { get; set; }
    public decimal? BESOROLAS { get; set; }
    public string? PATIKA { get; set; }
    public string? KIHI { get; set; }
    public string? FELME { get; set; }
    public string? EGYEDI { get; set; }
    public string? OEP_ISO { get; set; }
    public string? FORGENGT { get; set; }
    public int? FORGENGT_ID { get; set; }
    public string? FORGALMAZ { get; set; }
    public int? FORGALMAZ_ID { get; set; }
    public string? BRANDNEV { get; set; }
    public int? BRAND_ID { get; set; }
    public string? KERESZTJELZES { get; set; }
    public string? REGI_NEV { get; set; }
    public string? ERV { get; set; }
    public string? MAGI { get; set; }
    public string? CSOPORT { get; set; }
    public decimal? ERTEK { get; set; }
    public decimal? VELEMENY { get; set; }
    public decimal? JAVASLATRA { get; set; }
    public decimal? JIDOKORLAT { get; set; }
    public decimal? KODSZAM { get; set; }
    public string? PERJEL { get; set; }
    public int? FI_KEZELO { get; set; }
    public string? MAGI1 { get; set; }
    public string? MAGI2 { get; set; }
    public string? MAGI3 { get; set; }
    public decimal? ADAG_MENNY { get; set; }
    public string? ADAG_EGYS { get; set; }
    public string? MOD_SOR { get; set; }
    public string? TOLT_SOR { get; set; }
    public string? TOLT_SZOV { get; set; }
    public string? EESZT_KULDES { get; set; }
    public int? ID_OEP { get; set; }
    /// <summary>
    /// This is decimal? while the ID fields are int; an int converts to decimal implicitly, so
    /// comparing the two compiles, and the comparison is false when this value is null.
    /// </summary>
    public decimal? PARENT_ID { get; set; }
    /// <summary>
    /// ERV_KEZD and ERV_VEGE are independent nullable dates, and nothing here checks their order.
    /// </summary>
    public DateTime? ERV_KEZD { get; set; }
    public DateTime? ERV_VEGE { get; set; }
    public string? HELYETTESITH { get; set; }
    public string? OLDALISAG { get; set; }
    public string? TOBBLGAR { get; set; }
    public decimal? KIHIRDETES_ID { get; set; }
    public DateTime? BEJEGYZES_DT { get; set; }
    public DateTime? TORLES_DT { get; set; }
    public string? MEGISMERHETOSEG { get; set; }
    public string? MUVELETI_KOD { get; set; }
    public string? TERMEKKOD { get; set; }
    public string? DOBAZON { get; set; }
    /// <summary>
    /// A new instance starts with this false, so code must set it explicitly for the flag to read
    /// true.
    /// </summary>
    public bool AlreadyOnPresc { get; set; }
}
