/*
 * Positional record holding one string, Ertek; equal when the strings match.
 */
namespace Elojegyzes.Models;
public record GetNumberRecH(string Ertek);
