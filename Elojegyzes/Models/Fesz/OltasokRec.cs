/*
 * Defines an immutable positional record that carries one row of values, most of them nullable,
 * with every numeric field, keys included, held as decimal.
 */
namespace Elojegyzes.Models.Fesz;

/// <summary>
/// Only ID_OLTASOK and FI_BETEG are non-nullable, so both must be supplied. Being a record, two
/// instances are equal when all their properties match, and changed copies are made with a
/// with-expression.
/// </summary>
public record OltasokRec(decimal ID_OLTASOK, decimal FI_BETEG, decimal? FI_ELLEN, decimal? FI_HATOANYAG, decimal? FI_KEZELO, decimal? FI_BEADO, decimal? FI_GYOGYSZ, DateTime? DATUM, string? MUNKAKORHOZ, string? OLTOANYAG, string? HATOANYAG, decimal? SOR, string? GYSZAM, DateTime? KOVDATUM, DateTime? ELOJEGYZDATUM, string? LEIRAS, string? UTICEL, DateTime? UTAZASIDEJE, decimal? UTAZASHOSSZA, DateTime? MODDATUM, decimal? fevizsgalat, string? TALCA, string? AMPULLASZAMA, string? AMPULLARESZ, string? BEADAS, string? REAKCIO, string? COVID, string? LEZART, decimal? FI_KART, decimal? ID_OLTASOKII, string? KOCKAZAT, string? REAKCIOVOLT, string? BEADASMODJA, string? UTOGONDOZAS, string? ARCHIV, DateTime? TOROLDATUM, decimal? FITORLO, string? HELYSZIN, decimal? DB);
