/*
 * Positional records carrying one to four generically named values; with nullable context
 * disabled, the string members draw no nullability warnings.
 */
#nullable disable
using System;

namespace Elojegyzes.Models
{
    // -----------------------------------DTO-k--------------------------------------

    public record GetIntStringRec(int? Ertek1, string Ertek2);

    public record Get2StringsRec(string Ertek1, string Ertek2);

    public record GetIntStringDateRec(int? Ertek1, string Ertek2, DateTime? Ertek3);

    public record GetIntStringDateStringRec(int? Ertek1, string Ertek2, DateTime? Ertek3, string Ertek4);

    /// <summary>
    /// Same member types as the record above, but record equality also compares runtime type, so
    /// instances of the two never compare equal.
    /// </summary>
    public record Get_I_S_D_S_Rec(int? Ertek1, string Ertek2, DateTime? Ertek3, string Ertek4);

    public record GetStringRec(string Ertek);

    public record GetStringTwoRec(string Ertek1, string Ertek2);

    public record GetString2Rec(string Ertek, string Ertek2);
}
