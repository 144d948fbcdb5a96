/*
 * Immutable positional record of three strings (VezetekNev, KeresztNev, KeresztNev2), compared by
 * value.
 */
namespace Elojegyzes.Bll;

public record NevDaraboloRec(string VezetekNev, string KeresztNev, string KeresztNev2);
