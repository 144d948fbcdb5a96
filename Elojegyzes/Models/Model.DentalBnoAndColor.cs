/*
 * Adds a three-value deconstructor to the partial FogBNORec record and declares two positional
 * records, all nested in Model.
 */
using System;

namespace Elojegyzes.Models
{
    public partial class Model
    {

public partial record FogBNORec
    {
    /// <summary>
    /// Lets tuple-style deconstruction of a FogBNORec yield Id_BNO, Bnokod and bnoNev in that
    /// order.
    /// </summary>
    public void Deconstruct(out decimal Id_BNO, out string Bnokod, out string bnoNev)
    {
        Id_BNO = this.Id_BNO;
        Bnokod = this.Bnokod;
        bnoNev = this.bnoNev;
    }
    }


public record FogTemp(decimal Id,decimal Id_BeavFog);


public record FogSzinRec(string? kod,string? megnev,decimal r,decimal g,decimal b,string? SZIN);


    }
}
