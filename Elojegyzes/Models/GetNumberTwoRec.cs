/*
 * Record pairing two nullable decimals, Ertek1 and Ertek2, with value-based equality.
 */
namespace Elojegyzes.Models;
public record GetNumberTwoRec(decimal? Ertek1, decimal? Ertek2);
