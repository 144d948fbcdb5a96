
/*
 * Two immutable positional records that share Id_Szoveg, Fi_Egyseg and S_Tipus.
 */
namespace Elojegyzes.Models;

public record SzovegSablonRec(decimal Id_Szoveg, decimal? Fi_Egyseg
    ,string? Megnev, string? S_Tipus);
/// <summary>
/// Replaces Megnev with Szoveg_New and adds Crypt; all text fields may be null.
/// </summary>
public record SzovegSablonSingleRec(decimal Id_Szoveg, decimal? Fi_Egyseg
    ,string? Szoveg_New, string? S_Tipus,string? Crypt);
