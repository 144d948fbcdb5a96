/*
 * Mutable holder for a Title and a list l of FeszKartonozo_Esem items; both start null.
 */
using System.Collections.Generic;

namespace Elojegyzes.Bll
{
    public class Feszkartonozo_Model
    {
        public List<Models.Fesz.FeszKartonozo_Esem> l { get; set; }
        public string Title { get; set; }
    }
}
