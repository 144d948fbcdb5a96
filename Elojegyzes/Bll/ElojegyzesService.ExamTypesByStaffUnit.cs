/*
 * Both methods return the non-archived rows of ELVEGEZHETO_VIZSGALAT_TIPUSOK that an assignment
 * table links to the given id, as ElvegezhetoTipusRec values holding the id, MEGNEV and PERC. One
 * goes through KEZELO_VIZSG_TIPUS_ELOJEGYZ, the other through EGYSEG_VIZSG_TIPUS_ELOJEGYZ, and on
 * any exception both pass the message to As.LogTableInsert and return an empty list.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using static Elojegyzes.Models.Model;

namespace Elojegyzes.Bll
{
    public partial class ElojegyzesService
    {
        public List<ElvegezhetoTipusRec> GetElvegezhetoTipusKezelo(decimal kezelo)
        {
            try
            {
                // Inner join, so a type with no link row for this id is left out, and a type
                // linked twice to the same id appears twice.
                var result = (from v in Db.ELVEGEZHETO_VIZSGALAT_TIPUSOK
                              join k in Db.KEZELO_VIZSG_TIPUS_ELOJEGYZ on v.ID_V_TIPUS equals k.FI_V_TIPUS
                              where k.FI_KEZELO == kezelo &&
                              v.ARCHIV == "N"
                              select new ElvegezhetoTipusRec(v.ID_V_TIPUS, v.MEGNEV, (int)v.PERC)
                              ).ToList();
                return result;
            }
            catch (DbUpdateException ex)
            {
                // The inner exception's message is used when there is one, otherwise the outer
                // message.
                As.LogTableInsert("GetElvegezhetoTipusKezelo", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return [];
            }
            catch (Exception ex)
            {
                // Any other exception gets the same handling, so callers cannot tell a failure
                // from having no matches.
                As.LogTableInsert("GetElvegezhetoTipusKezelo", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return [];
            }
        }

        public List<ElvegezhetoTipusRec> GetElvegezhetoTipusEgyseg(decimal egyseg)
        {
            try
            {
                // Same query shape as the method above, keyed on FI_EGYSEG instead.
                var result = (from v in Db.ELVEGEZHETO_VIZSGALAT_TIPUSOK
                              join k in Db.EGYSEG_VIZSG_TIPUS_ELOJEGYZ on v.ID_V_TIPUS equals k.FI_V_TIPUS
                              where k.FI_EGYSEG == egyseg &&
                              v.ARCHIV == "N"
                              select new ElvegezhetoTipusRec(v.ID_V_TIPUS, v.MEGNEV, (int)v.PERC)
                              ).ToList();
                return result;
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("GetElvegezhetoTipusEgyseg", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return [];
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetElvegezhetoTipusEgyseg", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return [];
            }
        }
    }
}
