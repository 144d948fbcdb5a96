namespace Elojegyzes.Models.Fesz;

/// <summary>
/// One examination sheet (FE_VIZSGALAT row) of a visit, as the overview sheet lists them.
/// </summary>
public record FeszVizsgalatClassLista(
    decimal ID_VIZSGALAT,
    decimal? FI_HISTORY,
    DateTime? Erkezesido,
    string JELLEG_KOD,
    string JellegNev,
    string PANASZ,
    string EREDMENY,
    string DIAGNOZIS,
    string JAVASLAT,
    decimal? JVER1,
    decimal? JVER2,
    decimal? BVER1,
    decimal? BVER2,
    decimal? PULZUS,
    decimal? TESTMAG,
    decimal? SULY,
    DateTime? KOVETKEZO,
    string szoveg);
