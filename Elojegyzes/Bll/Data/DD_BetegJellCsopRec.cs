/*
 * Immutable positional record pairing a decimal ID_JELCSOP with the string JELCSOPNEV; two
 * instances are equal when both values match.
 */
namespace Elojegyzes.Bll.Data;

public record DD_BetegJellCsopRec(decimal ID_JELCSOP, string JELCSOPNEV);
