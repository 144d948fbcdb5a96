/*
 * Holds one row of data as an immutable positional record with no logic of its own; the compiler
 * supplies the constructor, init-only properties, deconstruction and value-based equality.
 */
using System;

namespace Elojegyzes.Bll.Dto
{
	/// <summary>
	/// The parameter order fixes the order of the constructor and Deconstruct, so callers that pass
	/// arguments by position break if fields are reordered. Two instances are equal only when every
	/// property matches. AKTIV is a non-nullable char, so it defaults to '\0' rather than null.
	/// </summary>
	public record class EesztJogositvanyRec(
		decimal? ID_VEN,
		decimal? FI_BETEG,
		decimal? FI_VEN_OKMANYTIPUS,
		string OKMANYSZAMA,
		string VISELTVEZETEKNEV,
		string VISELTUTONEV1,
		string VISELTUTONEV2,
		string SZULETESIVEZETEKNEV,
		string SZULETESIUTONEV1,
		string SZULETESIUTONEV2,
		string ANYAVEZETEKNEV,
		string ANYAUTONEV1,
		string ANYAUTONEV2,
		string FI_SZULHELYORSZAG,
		string SZULHELYTELEPULES,
		DateTime? SZULDATUM,
		string FI_LAKHELYORSZAG,
		string IRANYITOSZAM,
		string TELEPULESNEVE,
		string CIMSOR,
		string CIMSOR2,
		decimal? FI_VEN_ALKALMASSAGICSOPORT,
		decimal? FI_VEN_VIZSGALATEREDMENYE,
		DateTime? LEGKOZELEBBIVIZSGDAT,
		string KIALLITASHELYE,
		DateTime? KIALLITASIDEJE,
		decimal? FI_VEN_VIZSGALATCELJA,
		decimal? FI_VEN_VIZSGALATTIPUS,
		string EUSZOLG_NEVE,
		string FI_EUSZOLG_ORSZAG,
		string EUSZOLG_IRSZ,
		string EUSZOLG_TELEPULES,
		string EUSZOLG_CIMSOR,
		string EUSZOLG_CIMSOR2,
		string EUSZOLG_AZONOSITO,
		string ORVOS_NEVE,
		string ORVOS_PECSETSZAM,
		string ORVOSIIGAZOLASSZAMA,
		string IGAZOLASSTATUSZ,
		string ERKEZTETESAZONOSITO,
		string VEZETOIENGEDELYSZAMA,
		string KULDHETO,
		char AKTIV,
		string EESZT_ID
		);
}
