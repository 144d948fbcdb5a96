/*
 * Holds one immutable set of values keyed by a decimal Id_Ambkod, with only the members a
 * positional record generates.
 */
namespace Elojegyzes.Models;

/// <summary>
/// Equality compares all eighteen members; only Receptszam, Seszkszam and Furdoszam may be null.
/// </summary>
public record EgysKarbAmbkRec(decimal Id_Ambkod, string Fi_Jarterkat, string Fi_Elljelleg, string Fi_BalesetJ, string Fi_Jartovsors, string Fi_Fiziokeres, string Fi_Ctkeres, string Fi_Keresokep, string Fi_Utikoltseg, string Fi_Rontgenkeres, string Fi_Labkeres, string Fi_Elatipp, string Bizalmas, decimal? Receptszam, decimal? Seszkszam, decimal? Furdoszam, string Fi_Kod, decimal Egyseg);
