/*
 * Immutable positional record, compared by value, pairing a decimal Id_bekuldo with two strings.
 */
namespace Elojegyzes.Bll;

public record BekuldoRec(decimal Id_bekuldo, string BekuldoNev, string BekuldoKod);
