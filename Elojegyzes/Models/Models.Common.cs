/*
 * Declares positional records that carry small fixed sets of nullable decimals and strings,
 * compared by value as records are.
 */
namespace Elojegyzes.Models;

/// <summary>
/// The letters N and S give the field kinds in order.
/// </summary>
public record GetNNNSRec(decimal? Ertek1, decimal? Ertek2, decimal? Ertek3, string Ertek4);

public record GetNSSRec(decimal? Ertek1, string? Ertek2, string? Ertek3);

public record GetNSSSRec(decimal? Ertek1, string Ertek2, string Ertek3, string Ertek4);

public record GetNNSSRec(decimal? Ertek1, decimal? Ertek2, string? Ertek3, string? Ertek4);

public record GetNumberStringRec(decimal? Ertek1, string Ertek2);
/// <summary>
/// Unlike GetNumberStringRec, both fields here are strings.
/// </summary>
public record GetNumberStringRecH(string Ertek1, string Ertek2);
public record GetNumber4(decimal? Ertek1, decimal? Ertek2, decimal? Ertek3, decimal? Ertek4);
public record GetIntRec(int? Ertek);
