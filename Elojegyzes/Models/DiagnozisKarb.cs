/*
 * Groups a DiagnozisRec list, a DiagnozisKorabbiRec list and one DiagnozisEdit under the nested
 * Diag.
 */
using System.Collections.Generic;
using System.Threading.Tasks.Sources;

namespace Elojegyzes.Models
{
    public class DiagnozisKarb
    {
       
        /// <summary>
        /// Null until assigned, so Diag must be created before its lists are read.
        /// </summary>
        public Diag diag { get; set; }
        public class Diag
        {
            public List<DiagnozisRec> diagnozisRecs { get; set; }
            public List<DiagnozisKorabbiRec> diagnoziskorabbiRecs { get; set; }
            public DiagnozisEdit diagnozisEdit { get; set; }
        }
    }
}
