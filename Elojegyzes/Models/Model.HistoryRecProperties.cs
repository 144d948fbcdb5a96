/*
 * Declares part of the nested HistoryRec record as nullable, init-only properties, so an instance
 * is filled once through an object initializer and later changed only by copying with a
 * with-expression.
 */
using System;

namespace Elojegyzes.Models
{
	public partial class Model
	{
		public partial record HistoryRec
		{
			/// <summary>
			/// Numeric values use decimal? rather than an integer type, so an absent value stays
			/// null instead of becoming zero.
			/// </summary>
			public decimal? FI_HBCS_GYOGYI { get; init; }
			public string? NAPLO { get; init; }
			public decimal? FI_OJOTE { get; init; }
			public decimal? FI_RTERDIJ { get; init; }
			/// <summary>
			/// Nullable dates keep a missing date separate from DateTime.MinValue.
			/// </summary>
			public DateTime? BEUT_KELTE { get; init; }
			public DateTime? ELOJEGYZ_DATUM { get; init; }
			public string? SEPCI { get; init; }
			public string? SPECI { get; init; }
			public string? RTERDIJ_KODOK { get; init; }
			public string? LELETEZVE { get; init; }
			public decimal? FI_MODOSITO { get; init; }
			public decimal? OLD_ID { get; init; }
			public decimal? FI_MUNKAADO { get; init; }
			public string? FI_FE_V_JELLEG_TIPKOD { get; init; }
			public decimal? FI_BEOSZTAS { get; init; }
			public string? FI_SZAKMA { get; init; }
			public decimal? FI_KEZELOORVOS_2 { get; init; }
			public decimal? ELO_SORSZ { get; init; }
			public decimal? FI_NOVER { get; init; }
			public decimal? FI_LEZARO_ORVOS { get; init; }
			public decimal? FI_LEZARO_NOVER { get; init; }
			public string? PUBLIKALANDO { get; init; }
			public string? PUBLIKALT { get; init; }
			public string? CATO { get; init; }
			public string? FI_SBO_FELV_JELLEG { get; init; }
			public string? FI_SBO_KISERO_SZEMELY { get; init; }
			public string? FI_SBO_BETEG_STATUSZA { get; init; }
			public string? status { get; init; }
			public string? erad_kesz { get; init; }
			public string? KORLAP_ATADVA { get; init; }
			public string? LELEGEZTETTVE { get; init; }
			public decimal? FI_KEZELOSZOBA { get; init; }
			public DateTime? MINTAVETEL_DATUM { get; init; }
			public string? NET_KOD { get; init; }
			/// <summary>
			/// As record members, these properties take part in generated value equality, so two
			/// instances holding the same values, nulls included, compare equal.
			/// </summary>
			public string? PIC_ID { get; init; }
		}
	}
}
