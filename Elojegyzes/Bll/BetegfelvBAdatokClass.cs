/*
 * Mutable holder grouping one FeszMunkavallaloRec, lists of FeszEsemenyek and
 * MunkavallaloMunkakorokViewRec, a KezeloFullRec, a BetegRec and two integers.
 */
using Elojegyzes.Data;
using Elojegyzes.Models;
using Elojegyzes.Models.Fesz;
using static Elojegyzes.Models.UserModel;
using LinqToDB;

namespace Elojegyzes.Bll
{
    public class BetegfelvBAdatokClass
    {

        public FeszMunkavallaloRec? Dolgozo { get; set; }
        public List<FeszEsemenyek>? feszEsemenyeks { get; set; }
        public List<MunkavallaloMunkakorokViewRec>? Munkakor { get; set; }
        /// <summary>
        /// Starts at 1 rather than 0 unless a caller assigns another value.
        /// </summary>
        public int Fesz { get; set; } = 1;
        public KezeloFullRec? GetKezeloFullRec { get; set; }
        public BetegRec? BetegAdatok { get; set; }
        /// <summary>
        /// Defaults to 0 when never set.
        /// </summary>
        public int Id_egyseg { get; set; }
    }
}
