/*
 * Declares a flat, immutable record of decimal, string and date values, with nullable annotations
 * enabled and missing-XML-doc warnings suppressed only around it.
 */
#nullable enable
#pragma warning disable CS1591

namespace Elojegyzes.Bll.DataClasses.BejelentesReact.Beutalok
{
	/// <summary>
	/// Arguments bind by position, so reordering same-typed parameters silently swaps values at
	/// callers. Equality compares every member. The string members are non-nullable, so passing
	/// null only draws a compiler warning.
	/// </summary>
	public record EesztBeutaloRec(decimal ID_EESZT_BEUTALO, decimal FI_HISTORY, decimal FI_BETEG, decimal? FI_KEZELO, string BEUTALOAZONOSITO, string BETEGERTESITES, string ORVOSERTESITES, string BEUTALOOKA, string BEUTALOTIPUS, string BEUTALOINTTIPUS, string UTAZASIKTG, string UTAZASIUTALVANYSZAM, string SZOLGALTATASTIPUS, string KORELOZMENY, string BEUTALOSZOVEG, string KONZILIUM, string BNO, string TEK, string PAPIRALAPU, string TPSORONKIVUL, string TPNAPLOSZAM, string SURGOSSEGI, decimal? BETEGSEGIDO, string ELLINTKOD, string ELLINTNEV, string ELLEGYSKOD, string ELLEGYSNEV, string UTOLAGOSINTVALASZTAS, string TORLESOKA, string ALLAPOT, string FOGLALASID, System.DateTime? KIALLITAS, System.DateTime? ERVENYESSEG, string EESZT_ID, string EESZT_VERSION, string EESZT_INTEGRATIONID, string AKTIV, string MOD_SOR, string TOLT_SOR, string TOLT_SZOV, string DOKUMENTUM, decimal? FI_NNK_COVID_VIZSGALATKERO);
}
#pragma warning restore CS1591
#nullable disable
