/*
 * Bundles a BetegRec, lists of ElojegyzClass and ElvegezhetoTipusRec entries, and two DateTime
 * bounds into one mutable nested object with no logic of its own.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;
using static Elojegyzes.Models.Model;

namespace Elojegyzes.Models
{
    public class ElojegyzesNaptarClass
    {
        public EloNaptarClass EloNaptar { get; set; }
        public class EloNaptarClass
        {            
            public BetegRec BetegRec_ { get; set; }
            /// <summary>
            /// No initializer, so this list and ETipus stay null until a caller assigns them.
            /// </summary>
            public List<ElojegyzClass> Elojegyz { get; set; }
            public List<ElvegezhetoTipusRec> ETipus { get; set; }
            /// <summary>
            /// An unassigned DateTime is DateTime.MinValue; nothing here requires AlapKezd to
            /// precede AlapVege.
            /// </summary>
            public DateTime AlapKezd { get; set; }
            public DateTime AlapVege { get; set; }

        }
    }
}
