/*
 * Immutable positional record carrying twenty string fields, a date and two decimal identifiers as
 * one payload, with value equality across every parameter.
 */
using System;

namespace Elojegyzes.Bll.DTO
{
    /// <summary>
    /// Callers must pass arguments in this declared order, and no field is parsed or validated
    /// here.
    /// </summary>
    public record SaveHallas(string b1000,
        string b125,
        string b1500,
        string b2000,
        string b250,
        string b3000,
        string b4000,
        string b500,
        string b6000,
        string b8000,
        DateTime datum,
        decimal id_hallas,
        string j1000,
        string j125,
        string j1500,
        string j2000,
        string j250,
        string j3000,
        string j4000,
        string j500,
        string j6000,
        string j8000,
        decimal fi_beteg);
}
