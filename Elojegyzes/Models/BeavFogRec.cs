/*
 * Declares an immutable positional record nested in the partial Model class, and tells
 * System.Text.Json to build it through its primary constructor when deserializing, so JSON values
 * are matched to parameters by name instead of being set on properties afterwards.
 */
using System;
using System.Text.Json.Serialization;

namespace Elojegyzes.Models
{
    public partial class Model
    {
        /// <summary>
        /// The method: target puts JsonConstructor on the generated constructor; nullable long and
        /// DateTime parameters accept JSON null, and every parameter becomes an init-only property.
        /// </summary>
        [method: JsonConstructor] public record BeavFogRec(long ID_BEAVFOG, string KOD, long? PONT, string NEV, string JEL, long? MAX1, string FOG,
            string KIZARO1, string KIZARO2, string KIZARO3, string KIZARO4, string KIZARO5, string KIZARO6,
            string KELL1, string KELL2, string KELL3, string KELL4, string BNOKELL,
            string LEIRAS, long? IK_HONAP, long? IK_MENNY, long? IK_TANEV, long? EVESSTAT, DateTime? ERV, string BNO, string JELOLES,
            string SZINT,
            string T01, 
            string T02, 
            string T03, 
            string T04, 
            string T05, 
            string T06, 
            string T07, 
            string T08, 
            string T09, 
            string T10, 
            string T11, 
            string T12, 
            string T13, 
            string T14, 
            string T15, 
            string T16, 
            string T17, 
            string T18, 
            string T19, 
            string T20, 
            string T21, 
            string T22, 
            string T23, 
            string T24, 
            string T25, 
            string T26, 
            string T27, 
            string T28, 
            string T29,
            long? MINIDO, string ARCHIV, string TERKAT);
    }
}
