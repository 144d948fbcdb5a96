/*
 * Declares four positional records that serve as data carriers, each getting init-only properties
 * and value-based equality from its primary constructor.
 */
namespace Elojegyzes.Bll.Services.Common;

public record EgysegreAtiranyit(
    decimal egyseg, decimal betegId, DateTime datum, decimal orvos, string szoveg);

/// <summary>
/// Every parameter here is nullable, so readers must check each field for null.
/// </summary>
public record ElojegyzettPatient(
    int? IdElo, int? IdRendFo, DateTime? Kezd, int? Perc, decimal? FiBeteg,
    string? BetegNev, decimal? IdOrvos, string? OrvosNev, decimal? IdVizsg,
    string? VizsgNev, decimal? Egyseg, string? EgysegNev, string? Taj, decimal? Fi_rendido, decimal? Idkart);

/// <summary>
/// Only Idrendido and Iddynamic may be null.
/// </summary>
public record FoglalasCsere(decimal? Idrendido, decimal Ifbeteg, decimal Idkart, string Megj, decimal? Iddynamic);

public record BetegErtesitRec(decimal Id_Ertesit, decimal Fi_Beteg, DateTime? Datum, string Ertesit, string Kezelonev);
