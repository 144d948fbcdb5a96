namespace Elojegyzes.Models;
/// <summary>
/// Nev, Id_beteg and Ev are declared non-nullable; every other field may be null.
/// </summary>
public partial record BetegRec(string? Taj, string Nev, string? Allamp, DateTime? Szuldat, string? Tel, string? Email, string? Anyjanev, string? Szulnev, string? Irsz, string? Varos, string? Cim, long Id_beteg, int Ev, string? Neme);
