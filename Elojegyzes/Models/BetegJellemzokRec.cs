/*
 * Positional record for a wider row that adds a decimal reference, a second optional date and
 * three name strings.
 */
using System;

namespace Elojegyzes.Models
{
    /// <summary>
    /// Value equality compares all thirteen components, including both nullable dates.
    /// </summary>
    public record BetegJellemzokRec(
        decimal ID_BETEGJELL,
        decimal IF_BETEG,
        decimal IF_JELLEMZO,
        DateTime? JELLEMDATUM,
        string JELLEMMEGJ,
        decimal FI_KEZELO,
        DateTime? BETEGJELL,
        string KEZELONEV,
        string JELCSOPNEV,
        string JELLEMZONEV,
        string BIZALMAS,
        decimal? FI_KEZELO_BIZ,
        decimal? FI_EGYSEG_BIZ);


}
