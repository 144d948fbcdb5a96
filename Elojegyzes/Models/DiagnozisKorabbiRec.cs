/*
 * Immutable record of five diagnosis values; only Diagkod is declared nullable.
 */
namespace Elojegyzes.Models;

public record DiagnozisKorabbiRec
(
    string Fi_diagtip,
    decimal? Diagkod,
    string Latin,
    string Bnokod,
    string Diagtipnev
);
