/*
 * Record bundling three nullable decimals; instances compare equal only if all three match.
 */
namespace Elojegyzes.Models;
public record GetNumberThreeRec(decimal? Ertek1, decimal? Ertek2, decimal? Ertek3);
