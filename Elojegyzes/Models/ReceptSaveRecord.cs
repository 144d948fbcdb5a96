/*
 * Bundles one set of values as a positional record with a generated constructor, value equality
 * over every member, and non-destructive `with` copies. Nullable annotations are off, so its
 * string members may hold null without compiler warnings.
 */
#nullable disable
using System;

namespace Elojegyzes.Models;

/// <summary>
/// Arguments bind by position, so reordering parameters shifts values at positional call sites. The
/// DateTime members cannot hold null.
/// </summary>
public record ReceptSaveRecord(
    string Adagolas,
    string ATCFraction,
    string BnoKod,
    string DrugFraction,
    DateTime EllatottKezd,
    decimal EllatottNapok,
    DateTime EllatottVege,
    decimal FelirtMennyiseg,
    string forgalomDD,
    string Helyettesitheto,
    string Hosszabitott,
    decimal Id_Beteg,
    decimal Id_Esem,
    string Igazolvany,
    string IgazolvanyErtek,
    DateTime IgazolvanyErvDatum,
    DateTime IgazolvanyErvDatumVege,
    string Jogcim,
    string jogcimDD,
    DateTime KiallitasDatum,
    string KiszerelesMennyisegEgyseg,
    DateTime KivlthVegeDatum,
    string kozgyogyDD,
    string Megjegyz,
    decimal Napiszam,
    string NemHelyettIndok,
    string OvosUtasitas,
    string Rendszeres,
    string SzakorvPecsetszam,
    DateTime SzakvelemenyDatum,
    decimal SzakvelemenyId,
    decimal ID_GYOGYSZ,
    decimal OEP_TTT,
    string VenyirasTipus,
    decimal KISZ_MENNY
);
