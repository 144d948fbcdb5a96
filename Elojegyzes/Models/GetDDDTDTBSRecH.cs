/*
 * Same six-value shape as GetDDDTDTBSRec, except ErtekD1 and ErtekD2 hold strings.
 */
using System;

namespace Elojegyzes.Models
{
    public record GetDDDTDTBSRecH(string ErtekD1, string ErtekD2, DateTime? ErtekDt1, DateTime? ErtekDt2, bool? ErtekB1, string ErtekS1);
}
