/*
 * Immutable positional record compared by value, with nine nullable text and date fields followed
 * by four non-nullable decimal identifiers.
 */
using System;

namespace Elojegyzes.Models
{
    /// <summary>
    /// Arguments bind by position, so callers must keep this order.
    /// </summary>
    public record KotVizsgListRec(
        string? NEV,
        DateTime? SZULDAT,
        string? torzsszam,
        DateTime? KOVETKEZO,
        string? MunkakorNev,
        string? JellegNev,
        string? UzemNev,
        string? TelephelyNev,
        string? MunkaadoNeve,
        decimal ID_MUNKAADO,
        decimal ID_TELEPHELY,
        decimal ID_UZEM,
        decimal ID_MUNKAKOR);
}
