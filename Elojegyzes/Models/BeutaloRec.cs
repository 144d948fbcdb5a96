/*
 * Holds eighteen values as a positional record with init-only properties and value-based equality.
 */
using Elojegyzes.Data;
using LinqToDB.Mapping;

namespace Elojegyzes.Models;

/// <summary>
/// Only Fi_Mintatip and MintaDatum are nullable. Equality compares kerszov by array reference, so
/// two records holding equal bytes in different arrays differ.
/// </summary>
public record BeutaloRec(decimal Id_Vizsker, decimal Id_Hist, decimal Id_Beteg, decimal Kero_Id_Kezelo, decimal Id_Kezelo, DateTime VizsgIdeje, string Surgos, string Fi_Jarterkat, decimal Id_Egyseg, decimal Kero_Id_Egys, decimal Bek, string Naplo, DateTime Kelt, string Megjegyzes, byte[] kerszov, string crypt, decimal? Fi_Mintatip, DateTime? MintaDatum);
