/*
 * Declares a positional record whose fourteen values become init-only properties at construction
 * and take part in value-based equality. Only KerDat and VizskerId are non-nullable.
 */
using System;

namespace Elojegyzes.Models
{
    public record KulsoBeuFeszRec(
        string? Tipus,
        string? EgysegNev,
        string? EgysegKod,
        string? FI_FE_V_JELLEG_TIPKOD,
        string? JellegKod,
        string? VizsgTipNev,
        string? Jelleg,
        string? EgyediNev,
        DateTime KerDat,
        string? BetegNev,
        string? Torzsszam,
        string? Palyazoszam,
        string? Naploszam,
        Decimal VizskerId);
}
