/*
 * Positional record pairing two strings, id_kat and megnev, compared by value.
 */
namespace Elojegyzes.BLL.RP;

public record DD_ApolasiKatRec(string id_kat, string megnev);
