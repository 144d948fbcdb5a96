/*
 * Reads the EESZT_BEUTALO_KERESES rows whose FI_BETEG equals Fi_Beteg, maps each to an
 * EesztBeutaloKeresesRec and returns them as a list. A query failure is passed to
 * As.LogTableInsert with kezelo, and null is returned instead of a list.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Elojegyzes
{
    public partial class FESZService
    {
        /// <summary>
        /// Returns an empty list when no row matches and null only when the query throws, so
        /// callers must tell these two cases apart.
        /// </summary>
        public List<EesztBeutaloKeresesRec> GetEesztBeutaloList(decimal Fi_Beteg, decimal kezelo)
        {
            try
            {
                // The query first projects each row into an anonymous type of 24 fields, so only
                // those columns are read rather than whole entities.
                var ret = Db.EESZT_BEUTALO_KERESES.Where(b => b.FI_BETEG == Fi_Beteg).
                    Select(b => new
                    {
                        b.ID_EESZT_BEUTALO_KERESES,
                        b.ALLAPOT,
                        b.BEUTALOAZONOSITO,
                        b.KIALLITAS,
                        b.EESZT_ID,
                        b.EESZT_VERSION,
                        b.EESZT_INTEGRATIONID,
                        b.PECSETSZAM,
                        b.ORVOSNEV,
                        b.BNONEV,
                        b.BEUINTKOD,
                        b.BEUINTNEV,
                        b.BEUEGYSKOD,
                        b.BEUEGYSNEV,
                        b.NAPLOSZAM,
                        b.ERVENYESSEG,
                        b.FOGLALASID,
                        b.ELLINTKOD,
                        b.ELLINTNEV,
                        b.ELLEGYSKOD,
                        b.ELLEGYSNEV,
                        b.UTOLAGOSINTVALASZTAS,
                        b.TORLESOKA,
                        b.BNO
                    }).Select(s=>new EesztBeutaloKeresesRec
                    ( 
                        s.ID_EESZT_BEUTALO_KERESES,
                        s.ALLAPOT,
                        s.BEUTALOAZONOSITO,
                        s.KIALLITAS,
                        s.EESZT_ID,
                        s.EESZT_VERSION,
                        s.EESZT_INTEGRATIONID,
                        s.PECSETSZAM,
                        s.ORVOSNEV,
                        s.BNONEV,
                        s.BEUINTKOD,
                        s.BEUINTNEV,
                        s.BEUEGYSKOD,
                        s.BEUEGYSNEV,
                        s.NAPLOSZAM,
                        s.ERVENYESSEG,
                        s.FOGLALASID,
                        s.ELLINTKOD,
                        s.ELLINTNEV,
                        s.ELLEGYSKOD,
                        s.ELLEGYSNEV,
                        s.UTOLAGOSINTVALASZTAS,
                        s.TORLESOKA,
                        s.BNO
                    )).
                    ToList();
                // ToList has already run the query, so errors are raised inside the try.
                return ret;
            }
            catch (DbUpdateException exs)
            {
                // When an inner exception is present, its message is recorded instead of the outer
                // one.
                As.LogTableInsert("GetEesztBeutaloList", "select", exs.InnerException == null ? exs.Message : exs.InnerException.Message, kezelo);
                // Null marks failure for the caller.
                return null;
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetEesztBeutaloList", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                return null;
            }
        }
    }
}
