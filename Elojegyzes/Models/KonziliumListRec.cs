/*
 * Declares an immutable positional record of fourteen values, some nullable, compared by value
 * rather than by reference.
 */
using System;

namespace Elojegyzes.Models;

/// <summary>
/// Values are set by position, so swapping two parameters of the same type still compiles.
/// </summary>
public record KonziliumListRec(
    decimal ID_KONZILIUM,
    decimal? FI_HISTORY,
    decimal? FI_VEGZOEGYSEG,
    string FI_EGYSEGTIP,
    DateTime KERTDATUM,
    DateTime? TELJDATUM,
    string SURGOSSEG,
    string KONZSTAT,
    string KEZELONEV,
    string EGYSEGNEV,
    DateTime KERESDATUM,
    decimal? fi_history_kesz,
    string akut,
    string EllatoOrv
);
