/*
 * Positional record pairing id_elo with a Kezd–Vege DateTime range and two nullable decimals.
 */
namespace Elojegyzes.Bll;

public record GetBetegElojegyzettek(int id_elo, DateTime Kezd, DateTime Vege, decimal? Id, decimal? Id_rend_fo);
