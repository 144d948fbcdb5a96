/*
 * Immutable positional record of decimal keys, an optional date, text fields and two optional
 * decimal references.
 */
using System;

namespace Elojegyzes.Models
{
    public record BetegJellRec(
    decimal Id_BetegJell,
    decimal Fi_Jelcsop,
    decimal If_Jellemzo,
    decimal If_Beteg,
    DateTime? JellemDatum,
    string JellemMegj,
    string Bizalmas,
    decimal? Fi_Kezelo_Biz,
    decimal? Fi_Egyseg_Biz);
}
