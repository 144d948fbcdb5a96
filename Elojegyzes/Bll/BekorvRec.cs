/*
 * Immutable positional record, compared by value, holding a decimal Id_bekorv and three strings.
 */
namespace Elojegyzes.Bll;

public record BekorvRec(decimal Id_bekorv, string Kod, string Nev, string Archiv);
