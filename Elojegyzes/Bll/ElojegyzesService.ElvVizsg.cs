using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elojegyzes.Bll
{
    public partial class ElojegyzesService
    {
        /// <summary>
        /// Every active examination type, Jel telling whether the staff member may be booked for it
        /// (KEZELO_VIZSG_TIPUS_ELOJEGYZ; SaveOrvosELvVizsg writes the list back). Empty list on
        /// failure (logged).
        /// </summary>
        public List<OrvosElvegezhetoVizsgalatok> GetOrvosELvVizsg(decimal kezelo)
        {
            try
            {
                string kezelonev = Db.KEZELO.Where(k => k.ID_KEZELO == kezelo).Select(k => k.KEZELONEV).FirstOrDefault();
                return Db.ELVEGEZHETO_VIZSGALAT_TIPUSOK
                    .Where(v => v.ARCHIV == "N")
                    .OrderBy(v => v.MEGNEV)
                    .Select(v => new OrvosElvegezhetoVizsgalatok(kezelo, kezelonev, v.ID_V_TIPUS, v.MEGNEV,
                        Db.KEZELO_VIZSG_TIPUS_ELOJEGYZ.Any(k => k.FI_KEZELO == kezelo && k.FI_V_TIPUS == v.ID_V_TIPUS)))
                    .ToList();
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetOrvosELvVizsg", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return [];
            }
        }

        /// <summary>
        /// Every active examination type, Jel telling whether the unit may be booked for it
        /// (EGYSEG_VIZSG_TIPUS_ELOJEGYZ; SaveEgysegELvVizsg writes the list back). kezelo is used
        /// only for error logging, as in the save. Empty list on failure.
        /// </summary>
        public List<EgysegElvegezhetoVizsgalatok> GetEgysegELvVizsg(decimal egyseg, decimal kezelo)
        {
            try
            {
                string nev = Db.EGYSEG.Where(e => e.ID_EGYSEG == egyseg).Select(e => e.EGYSEGNEV).FirstOrDefault();
                return Db.ELVEGEZHETO_VIZSGALAT_TIPUSOK
                    .Where(v => v.ARCHIV == "N")
                    .OrderBy(v => v.MEGNEV)
                    .Select(v => new EgysegElvegezhetoVizsgalatok(egyseg, nev, v.ID_V_TIPUS, v.MEGNEV,
                        Db.EGYSEG_VIZSG_TIPUS_ELOJEGYZ.Any(k => k.FI_EGYSEG == egyseg && k.FI_V_TIPUS == v.ID_V_TIPUS)))
                    .ToList();
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetEgysegELvVizsg", "select", ex.InnerException?.Message ?? ex.Message, kezelo);
                return [];
            }
        }
    }
}
