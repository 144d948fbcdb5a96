/*
 * Immutable positional record of two strings, Irsz and Helyseg, compared by value.
 */
namespace Elojegyzes.Bll;

public record IrszSegedRec(string Irsz, string Helyseg);
