namespace Elojegyzes.Models;

/// <summary>
/// Positional record, so parameter order fixes the constructor and Deconstruct order. Swapping two
/// same-typed neighbours still compiles, but every positional caller then silently fills the wrong
/// fields.
/// </summary>
public partial record BetegSearch_Lista(
    decimal Id_beteg, 
    decimal? Fi_irsz, 
    decimal? Fi_csalall, 
    string? Fi_orszag, 
    string? Fi_feor, 
    string? Fi_vercsop, 
    string TAJ, 
    string Betegneme, 
    string Betegnev, 
    string Szulnev, 
    string? Varos, 
    string? Cim, 
    string Anyjanev, 
    DateTime? Szuldat, 
    string? Munnev, 
    string? Muncim, 
    string? Hozzatart, 
    string? Szul_suly, 
    decimal? Fi_felvivo, 
    string? Felvivonev, 
    decimal? Fi_kezelo, 
    string Kezelonev, 
    DateTime? Moddatum, 
    string? Passziv, 
    string? Email, 
    string? Temp_beteg, 
    string? Irsz, 
    string? Torzsszam, 
    string? Palyazoszam, 
    int DB, 
    string? Vercsopnev, 
    int Dolgozo, 
    bool Csoportban, 
    DateTime? UtolsoMegjelenes, 
    DateTime? UtolsoAlkamassagi
);
