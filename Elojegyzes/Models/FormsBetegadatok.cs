/*
 * Holds one flat set of text fields as an immutable positional record; it has no parsing or
 * validation of its own.
 */
namespace Elojegyzes.Models;

/// <summary>
/// All 35 parameters are plain strings and positional, so callers must pass every value in exactly
/// this order; two instances are equal when all fields match.
/// </summary>
public record FormsBetegadatok(string az_kod, string fi_csalall, string fi_feor, string kezelonev, string irsz, string fi_vercsop, string taj, string betegneme, string betegnev, string leanynev, string varos, string cim, string anyjanev, string szuldat, string munnev, string muncim, string hozzatart, string szulsuly, string hozzatartcim, string telefon1, string telefon2, string telefon3, string szul_hely, string vercsop, string onkol_szam, string bonc_szam, string vip, string allamp, string halal_ideje, string kozgy_szam, string kozgy_erv, string igazolvany, string fe_torzsszam, string fe_palyazoszam, string munkaado_neve);
