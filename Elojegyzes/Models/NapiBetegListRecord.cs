/*
 * Immutable positional record whose members after Fi_Egyseg are all nullable, so consumers must
 * handle missing values there.
 */
namespace Elojegyzes.Models;

public record NapiBetegListRecord(decimal Id_Beteg, string Taj, string BetegNem, string BetegNev, string LeanyNev, string Varos, string Cim, string Anyja_Neve, DateTime Szuletesi_Datum, decimal Fi_Egyseg, string? HistLezarva, DateTime? ErkezesIdo, decimal? Fi_Kezelo, string? Kezelo_Nev, DateTime? Megerkezett, decimal? Fi_History);
