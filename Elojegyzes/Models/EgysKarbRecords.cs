/*
 * Declares three immutable positional records holding rows of strings, decimals and an optional
 * timestamp, with no behaviour beyond what records generate.
 */
using System;

namespace Elojegyzes.Models
{
    /// <summary>
    /// The three counts are nullable and may be absent, while Egyseg is a required decimal;
    /// equality compares every member by value.
    /// </summary>
    public record EgysKarbAmbkRecH(string Id_Ambkod,
        string Fi_Jarterkat,
        string Fi_Elljelleg,
        string Fi_BalesetJ,
        string Fi_Jartovsors,
        string Fi_Fiziokeres,
        string Fi_Ctkeres,
        string Fi_Keresokep,
        string Fi_Utikoltseg,
        string Fi_Rontgenkeres,
        string Fi_Labkeres,
        string Fi_Elatipp,
        string Bizalmas,
        decimal? Receptszam,
        decimal? Seszkszam,
        decimal? Furdoszam,
        string Fi_Kod,
        decimal Egyseg) { }

    public record EgysKarbKezeloRec(decimal Id_Kezelo, string Belepokod, string KezeloNev) { }
    /// <summary>
    /// Moddat is nullable, so a row may carry no timestamp.
    /// </summary>
    public record EgysKarbParamRec(decimal If_Egyseg, string If_Param, string Egysparam, decimal Fi_Kezelo, DateTime? Moddat, decimal Id, string Hparam) { }
}
