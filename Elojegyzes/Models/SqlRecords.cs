/*
 * Immutable positional records hold rows read from or written to SQL, with value-based equality;
 * the class at the end bundles an action and title with a list of TorlIndokRec.
 */
using System;
using System.Collections.Generic;

namespace Elojegyzes.Models
{
    public record EgysKarbParamRecH(
    string If_Egyseg,
    string If_Param,
    string Egysparam,
    string Fi_Kezelo,
    DateTime? Moddat,
    string Id,
    string Hparam
);

    public record EgyKarbSzakmaRec(
        decimal Id_Szakma,
        string Megnev,
        string Szakma,
        string Jelento,
        bool IsChecked
    );

    public record EgyKarbStEmailRec(
        decimal If_Egyseg,
        string StEmail
    );

    public record IdoJavRec(
    decimal Id_History,
    DateTime? ErkIdo,
    DateTime? TavIdo
);

    /// <summary>
    /// Same shape as IdoJavRec, except Id_History is held as a string instead of a decimal.
    /// </summary>
    public record IdoJavRecH(
        string Id_History,
        DateTime? ErkIdo,
        DateTime? TavIdo
    );

    public record TajcsereRec(
    decimal OldId,
    decimal NewId,
    string OldTaj,
    string Newtaj,
    decimal Orvos,
    decimal Egyseg
);

    public class EsemenyActionIndokClass
    {
        public string Action { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// Stays null until a caller assigns a list.
        /// </summary>
        public List<TorlIndokRec> TorlIndok { get; set; }
    }
}
