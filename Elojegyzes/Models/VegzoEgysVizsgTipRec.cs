/*
 * Groups two decimals and three strings into a positional record compared by value.
 */
using Elojegyzes.Data;
using LinqToDB.Mapping;

namespace Elojegyzes.Models;

public record VegzoEgysVizsgTipRec(decimal Id_Egyedi, string Egyedi, string Egyedi_Nev, string Elojegyz, decimal Kapacitas);
