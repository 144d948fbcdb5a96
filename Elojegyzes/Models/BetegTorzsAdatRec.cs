/*
 * Holds one data row as a positional record: the constructor takes every field in order, each
 * field becomes an init-only property, and two instances are equal when all their values match.
 * DataAnnotations attributes on the parameters carry the validation rules: TAJ and BETEGNEV are
 * required with their own messages, and StringLength sets only a maximum length, never a minimum.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Models;

/// <summary>
/// Required on a string rejects null, empty and whitespace-only values by default. Nullable decimal
/// and DateTime parameters may be absent, while MODDATUM and SZULDAT cannot hold null. AZ_KOD is
/// the only string marked nullable.
/// </summary>
public record BetegTorzsAdatRec(
    decimal ID_BETEG,
    [Required(ErrorMessage = "Az 'TAJ' kötelező adat!")]
    [StringLength(11)]
    string TAJ,
    string BETEGNEME,
    [StringLength(60)]
    [Required(ErrorMessage = "A név megadása kötelező")]
    string BETEGNEV,
    decimal FI_FELVIVO,
    decimal FI_KEZELO,
    DateTime MODDATUM,
    decimal? FI_IRSZ,
    decimal? FI_CSALALL,
    string FI_ORSZAG,
    string FI_FEOR,
    string FI_VERCSOP,
    [StringLength(60)] string LEANYNEV,
    [StringLength(40)] string VAROS,
    [StringLength(120)] string CIM,
    [StringLength(60)] string ANYJANEV,
    DateTime SZULDAT,
    [StringLength(60)] string MUNNEV,
    [StringLength(60)] string MUNCIM,
    [StringLength(60)] string HOZZATART,
    string SZULSULY, [StringLength(60)] string HOZZATARTCIM,
    string FOGLALKOZAS,
    string IRSZ,
    decimal? FI_HAZIORV,
    string BELEPOKOD,
    string KEZELONEV,
    string? AZ_KOD,
    [StringLength(60)] string MAS_TAJ,
    [StringLength(30)] string TELEFON1,
    [StringLength(120)] string TELEFON2,
    [StringLength(30)] string TELEFON3,
    [StringLength(10)] string TASAK,
    [StringLength(90)] string SZUL_HELY,
    DateTime? HALAL_IDEJE,
    string PASSZIV,
    decimal? FI_AJANLO,
    string TEMP_BETEG, string AJANLONEV,
    string FI_LAKCIM_TIPUS,
    decimal? FI_IRSZ_SZAMLA,
    [StringLength(60)] string SZAMLA_NEV,
    [StringLength(60)] string SZAMLA_VAROS,
    [StringLength(60)] string SZAMLA_CIM,
    [StringLength(240)] string PID,
    string TITKOS,
    decimal? FI_BIZTOSITO,
    [StringLength(4)] string IDEIG_IRSZ,
    [StringLength(60)] string IDEIG_VAROS,
    [StringLength(60)] string IDEIG_CIM,
    [StringLength(20)] string KULSO_IRSZ,
    string VIP,
    string HIRLEVEL,  string GPD,
    decimal? FI_OKMANYTIPUS,
    [StringLength(30)] string TORZSSZAM,
    [StringLength(30)] string OKTATASISZAM,
    [StringLength(15)] string KOZGY_SZAM,
    DateTime? KOZGYOGY_ERV,
    [StringLength(60)] string Street,
    [StringLength(30)] string Jelleg,
    [StringLength(30)] string Hsz);
