/*
 * Declares immutable positional records that hold rows as named fields; records compare by value,
 * so two instances with equal fields are equal.
 */
using System.Data.Common;
using System.Runtime.CompilerServices;
using LinqToDB;
using LinqToDB.Data;

#pragma warning disable 1591


namespace Elojegyzes.Bll
{
	public record BetegMkhelyKeres_TelepRec(decimal ID_TELEP, string Nev);
	public record BetegMkhelyKeres_UzemRec(decimal ID_UZEM, string Nev);
	public record BetegMkhelyKeres_MkkorRec(decimal ID_MKKOR, string Nev);
	public record DiagnSzoveg(string Bnokod, string Bnonev, string Latin);
	public record BeavSzoveg(string Beavkod, string Beavnev, decimal? Menny, string Jellegnev);
	/// <summary>
	/// Every field except BEAVKOD and BEAVNEV is a nullable decimal, so callers must handle missing
	/// values.
	/// </summary>
	public record AmbkompSzakma(decimal? ID, decimal? DARAB, string BEAVKOD, string BEAVNEV, decimal? ID_BEAV, decimal? NAPOK);
	/// <summary>
	/// Only ID_AMBBEAVA is non-nullable among the decimals.
	/// </summary>
	public record HistWHOList(string BEAVKOD, decimal ID_AMBBEAVA, decimal? BEAVMENNY, decimal? IF_BEAV, string BEAVNEV, string FI_BEAV_JELLEG);
}
