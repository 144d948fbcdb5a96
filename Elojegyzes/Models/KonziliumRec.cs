/*
 * Declares a positional record whose twenty constructor parameters become init-only properties,
 * giving value equality over all of them and deconstruction in declaration order.
 */
using System;

namespace Elojegyzes.Models
{
    /// <summary>
    /// ID_KONZILIUM is the only non-nullable decimal, and every DateTime field accepts null.
    /// </summary>
    public record KonziliumRec(
        decimal ID_KONZILIUM,
        decimal? FI_HISTORY,
        decimal? FI_KERTE,
        decimal? FI_VEGEZTE,
        decimal? FI_KEROEGYSEG,
        decimal? FI_VEGZOEGYSEG,
        decimal? FI_HISTORY_KESZ,
        DateTime? KERESDATUM,
        DateTime? KERTDATUM,
        DateTime? TELJDATUM,
        string KONZSTAT,
        string SURGOSSEG,
        string MEGJEGYZES,
        string HELY,
        decimal? FI_VEGZO,
        string AKUT,
        string KULDO_NAPLO,
        string NAPLO,
        string TOROLT,
        DateTime? MINTAVETEL_DATUMA)
    {
    }
}
