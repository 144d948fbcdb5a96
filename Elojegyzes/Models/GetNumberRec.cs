/*
 * Immutable positional record wrapping a single nullable decimal, Ertek, with value-based
 * equality.
 */
namespace Elojegyzes.Models;
public record GetNumberRec(decimal? Ertek);
