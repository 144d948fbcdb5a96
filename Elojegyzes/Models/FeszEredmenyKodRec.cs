/*
 * Immutable positional record pairing a Kod string with its Megnev.
 */
namespace Elojegyzes.Models;

public record FeszEredmenyKodRec(
    string Kod,
    string Megnev
);
