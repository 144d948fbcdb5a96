/*
 * Plain group record pairing a decimal ID_JELCSOP with its name.
 */
using LinqToDB;
using LinqToDB.Mapping;

namespace Elojegyzes.Models.Beteg {
    public class JelcsopRec {

        public decimal ID_JELCSOP { get; set; }

        public string JELCSOPNEV { get; set; }
    }
}
