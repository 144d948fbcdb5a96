/*
 * Record pairing two strings, Ertek1 and Ertek2, compared by value, not reference.
 */
namespace Elojegyzes.Models;
public record GetNumberTwoRecH(string Ertek1, string Ertek2);
