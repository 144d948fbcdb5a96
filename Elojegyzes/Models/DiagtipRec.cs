/*
 * Immutable record pairing two strings, compared by value.
 */
namespace Elojegyzes.Models;

public record DiagtipRec(string ID_DIAGTIP, string DIAGTIPNEV);
