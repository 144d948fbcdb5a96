/*
 * Returns the BNO entries linked to one unit, joining EGYSBNO with the _BNO catalogue and keeping
 * only catalogue rows whose BNOERV flag is "I". Rows are ordered by name, de-duplicated and mapped
 * to DiagnozisKorabbiRec with type "3" and an empty type name. On any exception the message is
 * logged and an empty list is returned.
 */
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Elojegyzes.Data;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace Elojegyzes
{
    public partial class FESZService
    {
        public List<DiagnozisKorabbiRec> GetEgysBno(decimal egyseg)
        {
            try
            {
                // The query is deferred and only runs at ToList, so database errors are raised
                // inside this try block.
                var lb = from eb in Db.EGYSBNO
                         join b in Db._BNO on eb.IF_BNO equals b.ID_BNO
                         where eb.IF_EGYSEG == egyseg && b.BNOERV == "I"
                         orderby b.BNONEV
                         select new { FI_DIAGTIP_ = "3", DIAGKOD_ = eb.IF_BNO, LATIN_ = b.BNONEV, Bnokod_ = b.BNOKOD, Diagtipnev = "" };

                var lb1 = lb.Distinct();
                return lb1
                        .Select(t => new DiagnozisKorabbiRec(
                                t.FI_DIAGTIP_,
                                t.DIAGKOD_,
                                t.LATIN_,
                                t.Bnokod_,
                                t.Diagtipnev))
                        .ToList();
            }
            catch (DbUpdateException e) 
            {
                As.LogTableInsert("GetEgysBno", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            catch (Exception e) 
            { 
                As.LogTableInsert("GetEgysBno", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            // Reached only after an exception has been logged, so an empty result can mean either
            // a failure or no matching rows.
            return new List<DiagnozisKorabbiRec>();
        }

    }
}
