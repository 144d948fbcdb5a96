/*
 * Immutable positional record carrying two decimals, two optional dates, an optional flag and
 * text.
 */
using System;

namespace Elojegyzes.Models
{
    public record GetDDDTDTBSRec(decimal ErtekD1, decimal ErtekD2, DateTime? ErtekDt1, DateTime? ErtekDt2, bool? ErtekB1, string ErtekS1);
}
