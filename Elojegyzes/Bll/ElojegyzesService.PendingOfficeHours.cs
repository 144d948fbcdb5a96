/*
 * Reads one user's schedule rows whose Aktiv flag is "N", joined to the user table for the name,
 * as records, and returns null after logging any failure.
 */
using Elojegyzes.Models;
using static Elojegyzes.Models.Model;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elojegyzes.Bll
{
    public partial class ElojegyzesService
    {
        public List<RendidoOrvosRecord>? GetRendidoOrvos(decimal id)
        {
            try
            {
                // The inner join drops schedule rows without a matching user; the last field joins
                // the start date (yyyy.MM.dd), week and parity with "|".
                var query = from r in Db.RendelesiIdo
                            join k in Db.KEZELO on r.FI_KEZELO equals k.ID_KEZELO
                            where r.FI_KEZELO == id
                                && r.Aktiv == "N"
                            select new RendidoOrvosRecord(r.Id, r.Nap, "",r.Mettol, r.Meddig, (decimal)r.FI_KEZELO, k.KEZELONEV, r.Archiv, r.Het, r.Kezd, r.MODDATUM, r.Aktiv, r.Vege, r.Paros, (int)r.FI_KEZELOSZOBA, r.Id, r.Kezd.ToString("yyyy.MM.dd") + "|" + r.Het.ToString() + "|" + r.Paros.ToString());
                // ToList runs the query here, so database errors surface inside this try.
                return query.ToList();
            }
            catch (DbUpdateException e)
            {
                AppLogService.LogTableInsert("GetRendidoOrvos", "select", e.InnerException?.Message ?? e.Message, AppLogService.GetKezelo());
                // Null, unlike an empty list, signals that the read failed.
                return null;
            }
            catch (Exception e)
            {
                AppLogService.LogTableInsert("GetRendidoOrvos", "select", e.InnerException?.Message ?? e.Message, AppLogService.GetKezelo());
                return null;
            }
        }
    }
}
