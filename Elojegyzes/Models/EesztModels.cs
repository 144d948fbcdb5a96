/*
 * Declares two positional records whose parameters are all nullable, so any field may be null;
 * both compare by value and expose init-only properties.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Elojegyzes.Models
{
	/// <summary>
	/// Positional order matters when constructing: 22 parameters in all, five DateTime?, one
	/// decimal? and sixteen strings.
	/// </summary>
	public record EesztReceptSelectOneRec(string? ReceptStatusz, string? ReceptId, string? CsoportId, string? FelirasJogcim, string? KiadasJogcim, DateTime? FelirasDatum, DateTime? KiadasDatum, DateTime? ErvKezd, DateTime? ErvVege, DateTime? EllaltottVege,
		string? FeliroInt, string? FeliroEgys, string? FeliroOrv, string? FelirtTerm, decimal? FelirtMenny, string? Hatoanyag, string? Atc, string? Diagnozis, string? AdagTipus, string? AdagMenny, string? OrvUtasitas, string? KiadottTerm);

	/// <summary>
	/// Property names keep the lowercase ls_ form exactly as declared.
	/// </summary>
	public record EesztEuszolg(string? ls_nev, string? ls_megye, string? ls_irsz, string? ls_telep, string? ls_cim, string? ls_egyseg, string? ls_azon);
}
