/*
 * Plain record holding a decimal ID_JELLEMZO, a decimal FI_JELCSOP and a name, with no column
 * mapping.
 */
using LinqToDB;
using LinqToDB.Mapping;

namespace Elojegyzes.Models.Beteg {
    public class JellemzoRec {
        public decimal ID_JELLEMZO { get; set; }
        public decimal FI_JELCSOP { get; set; }

        public string JELLEMZONEV { get; set; }
    }
}
