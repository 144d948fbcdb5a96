/*
 * Immutable record of two strings, Tipus and Default_tipus, with value-based equality.
 */
namespace Elojegyzes.Models;
public record IgazolvanyTipus(string Tipus, string Default_tipus);
