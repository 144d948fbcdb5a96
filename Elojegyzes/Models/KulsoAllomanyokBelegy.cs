/*
 * Defines an immutable positional record that holds one row of values keyed by ID, with every
 * other value optional.
 */
namespace Elojegyzes.Models;
/// <summary>
/// Only ID must be passed. String parameters typed as non-nullable still default to null, DATUM
/// defaults to DateTime.MinValue and ID_FILE to Guid.Empty. The generated record equality compares
/// szoveg by array reference, not by its bytes.
/// </summary>
public record KulsoAllomanyokBelegy(
	decimal ID,
	decimal? FI_EGYSEG = null,
	decimal? FI_BETEG = null,
	decimal? FI_KEZELO = null,
	decimal? FI_HISTORY = null,
	decimal? FI_VIZSKER = null,
	string MEGNEV = null!,
	DateTime DATUM = default,
	string TIPUS = null!,
	decimal? FI_KEZELO_TOROL = null,
	DateTime? DATUM_TORLES = null,
	string ARCHIV = null!,
	string KULSO_FILE = null!,
	string IDEGEN = null!,
	string PUBLIKALHATO = null!,
	string PUBLIKALT = null!,
	DateTime? PUBLIKALAS_KEZD_DATUMA = null,
	DateTime? PUBLIKALAS_VEGE_DATUMA = null,
	string MIME_TYPE = null!,
	decimal? MERET = null,
	string MEGJEGYZES = null!,
	decimal? FI_KEZELO_MEGJ = null,
	decimal? FI_KULSO_ALLOMANYOK_FEJ = null,
	DateTime? MEGJ_DATUM = null,
	Guid ID_FILE = default,
	byte[]? szoveg = null,
	string JELZES = null!,
	string? speci = null!,
	bool jel = default
);
