/*
 * Immutable record: a decimal ID plus Kat and Nev strings.
 */
namespace Elojegyzes.Models;

public record KorlatozasTipus(decimal ID_KORL_TIPUS, string Kat, string Nev);
