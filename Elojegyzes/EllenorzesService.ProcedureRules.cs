using System;
using System.Collections.Generic;
using System.Linq;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;

namespace Elojegyzes
{
    public partial class EllenorzesService
    {
        /// <summary>
        /// The unit-level procedure check of an outpatient visit: the procedure rules of the unit's
        /// specialty (AMB_KOMP), the mandatory pairs and the incompatible pairs, as BeavCheckit
        /// runs them. Empty when every rule passes.
        /// </summary>
        public string OfJarokomp(EGYSEG eg, HISTORY h)
        {
            return BeavCheckit(h.ID_HISTORY);
        }

        /// <summary>
        /// The procedures recorded for the patient on the patient's other visits in the same unit
        /// within the window (from..to), the given visit left out.
        /// </summary>
        public List<AmbbeavEllen> GetAmbbeavEllen(DateTime tol, DateTime ig, decimal beteg, decimal egyseg, decimal hist)
        {
            try
            {
                return (from a in db.AMBBEAV
                        join hh in db.HISTORY on a.IF_HISTORY equals hh.ID_HISTORY
                        join b in db._BEAV on a.IF_BEAV equals b.ID_BEAV
                        where hh.FI_BETEG == beteg && hh.FI_EGYSEG == egyseg && hh.ID_HISTORY != hist
                              && hh.ERKEZESIDO >= tol && hh.ERKEZESIDO <= ig
                              && b.BEAVERV == "I"
                        select new AmbbeavEllen(hh.ID_HISTORY, (decimal?)a.IF_BEAV, b.BEAVKOD, (decimal?)a.BEAVMENNY,
                            (decimal?)a.FI_KEZELO, a.MODDATUM, b.BEAVNEV, (decimal?)b.NEMETPONT, (decimal?)a.ID_AMBBEAV, a.FI_BEAV_JELLEG))
                       .ToList();
            }
            catch (Exception e)
            {
                fe.As.LogTableInsert("GetAmbbeavEllen", "select", e.InnerException != null ? e.InnerException.Message : e.Message, fe.As.GetKezelo());
                return new List<AmbbeavEllen>();
            }
        }

        /// <summary>
        /// The valid procedure rules (AMB_KOMP, ERV "I") of the specialty of the unit: the code the
        /// specialty may report, the most pieces allowed per visit (null: no limit) and the days of
        /// the rule, with the procedure's id and name when the code is in _BEAV.
        /// </summary>
        public List<AmbkompSzakma> GetAmbkompSzakma(decimal? egyseg)
        {
            try
            {
                return (from eg in db.EGYSEG
                        join sz in db.SZAKMA on eg.FI_SZAKMA equals sz.ID_SZAKMA
                        join k in db.Set<AMB_KOMP>() on sz.SZAKMA equals k.SZAKMA
                        from b in db._BEAV.Where(b => b.BEAVKOD == k.KOD).DefaultIfEmpty()
                        where eg.ID_EGYSEG == egyseg && k.ERV == "I"
                        select new AmbkompSzakma((decimal?)k.ID, k.DARAB, k.KOD, b.BEAVNEV, (decimal?)b.ID_BEAV, k.NAPOK))
                       .ToList();
            }
            catch (Exception e)
            {
                fe.As.LogTableInsert("GetAmbkompSzakma", "select", e.InnerException != null ? e.InnerException.Message : e.Message, fe.As.GetKezelo());
                return new List<AmbkompSzakma>();
            }
        }
    }
}
