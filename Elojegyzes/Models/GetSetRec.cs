/*
 * Declares positional records that each carry three or four values named Ertek1 onward; records
 * compare by value, and each H-suffixed record holds every slot as a string.
 */
using System;
using LinqToDB;

namespace Elojegyzes.Models;

public record GetNumberThreeRecH(string Ertek1, string Ertek2, string Ertek3) { }

/// <summary>
/// Only the first two values may be null; Ertek3 is a non-nullable DateTime.
/// </summary>
public record GetNumberTwoDateTimeRec(decimal? Ertek1, decimal? Ertek2, DateTime Ertek3) { }

public record GetNumberNumberStringRec(decimal? Ertek1, decimal? Ertek2, string Ertek3) { }

public record GetNumberNumberStringRecH(string Ertek1, string Ertek2, string Ertek3) { }

/// <summary>
/// Ertek3 is a non-nullable decimal, unlike the nullable Ertek1 and Ertek2.
/// </summary>
public record Get3Number1StringRec(decimal? Ertek1, decimal? Ertek2, decimal Ertek3, string Ertek4) { }

public partial record GetNNSRec(decimal? Ertek1, decimal? Ertek2, string Ertek3) { }

public record GetNNSRecH(string Ertek1, string Ertek2, string Ertek3) { }
