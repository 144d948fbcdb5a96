/*
 * Bundles many text, numeric, date and flag values into one immutable value; System is imported
 * for DateTime.
 */
using System;

namespace Elojegyzes.Models;

/// <summary>
/// The generated constructor takes every value in exactly this order, so positional callers break
/// or silently mismatch when parameters are added or reordered. Equality compares all properties by
/// value. The nullable int, decimal and DateTime parameters allow a value to be absent.
/// </summary>
public record GYSESaveRecord(
    string AllapotValt,
    string ATCFraction,
    string BnoKod,
    string DrugFraction,
    string EgyediMeret,
    string FelhasznUtasitas,
    decimal FelirtMennyiseg,
    string felhasznTipus,
    string OEP_NEV,
    string forgalomDD,
    int? Gyakorisag1,
    int? Gyakorisag2,
    string GyakorisagMerteke,
    string GyseMeret,
    string Helyettesitheto,
    decimal Id_Beteg,
    decimal Id_Esem,
    string Igazolvany,
    string IgazolvanyErtek,
    DateTime? IgazolvanyErvDatum,
    DateTime? IgazolvanyErvDatumVege,
    string Jogcim,
    string jogcimDD,
    string KeszGYSEk,
    int? KihordIdo,
    int? KolcsIdo,
    string kozgyogyDD,
    string MeretValt,
    string NeakEll,
    string NemHelyettIndok,
    string Oldalisag,
    string SerialNumber,
    string SzakorvPecsetszam,
    DateTime? SzakvelemenyDatum,
    string TermTipus,
    string TestTajek,
    string TobbletIndok,
    string UtasitBeteg,
    string UtasitKiado,
    decimal? SzakvelemenyId,
    decimal? ID_GYOGYSZ,
    decimal? OEP_TTT,
    decimal? KISZ_MENNY,
    string VenyirasTipus,
    string Naploszam,
    string PatientStatement,
    string KiszerelesMennyisegEgyseg,
    bool UsageSzov,
    bool UsageGyak);
