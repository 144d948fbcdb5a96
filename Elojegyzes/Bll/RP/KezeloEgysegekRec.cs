/*
 * Positional record of a decimal id, three strings and two boolean flags; equality compares all
 * five.
 */
namespace Elojegyzes.BLL.RP;

public record KezeloEgysegekRec(decimal ID_EGYSEG, string EGYSEGNEV, string EGYSEGKOD, bool KezeloHasEgys, bool AKTIVEGYSEG);
