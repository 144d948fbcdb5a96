/*
 * Declares two immutable positional records and a mutable LabCsopEditClass, which groups a
 * LabCsopMegnev string with an optional list of LabCsopTest0Rec items.
 */
using System.Collections.Generic;

namespace Elojegyzes.Models
{
    /// <summary>
    /// labCsop Record
    /// </summary>
    public record LabCsopRec(decimal Id_Csoport, string Megnev, decimal? Fi_Egyseg, decimal? Elevul);

    /// <summary>
    /// labCsopTest0 Record
    /// </summary>
    public record LabCsopTest0Rec(decimal TestId, string Megnevezes, string RovNev, string Jelzes, string Vsor, decimal? Fi_Egyseg, string Aktiv, string Egyedi, string Surgos, bool IsSelected);

    /// <summary>
    /// Unlike the records above, its properties have setters and can be reassigned after
    /// construction.
    /// </summary>
    public class LabCsopEditClass
    {
        public string LabCsopMegnev { get; set; }
        /// <summary>
        /// Starts as null, so readers must check for null rather than assume an empty list; because
        /// LabCsopTest0Rec is immutable, changing an item's IsSelected means putting a
        /// with-expression copy in its place.
        /// </summary>
        public List<LabCsopTest0Rec>? labCsopTest0List { get; set; }
    }


}
