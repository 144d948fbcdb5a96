/*
 * Lists the active units, ordered by name, for an admin screen, each with two parameter values and
 * a flag saying whether it is linked to a given unit. The caller's origin picks which link table
 * sets that flag. The whole list is built as one database query and run only when it is awaited.
 * If it fails, the error is logged and null is returned instead of a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using HtmlAgilityPack;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;

namespace Elojegyzes
{
    public partial class AdminService
    {
        /// <summary>
        /// Any origin other than "EgyuttEgys", null included, checks the kartonozo link table. The
        /// egyseg value is the unit being compared against, not a filter on the rows returned.
        /// </summary>
        public async Task<List<EgysegKarbListRecJel>> EgysegList(string origin, decimal egyseg)
        {
            try
            {
                // Since the Where keeps only "I" rows, the AKTIVEGYSEG ordering ties every row, so
                // the result is ordered by EGYSEGNEV alone. DefaultIfEmpty followed by Max yields
                // the parameter type's default when a unit has no Y1 or Y2 row, and the largest
                // value when it has several.
                var eintezmeny = db.EGYSEG
                                  .OrderBy(e => e.AKTIVEGYSEG)
                                  .ThenBy(e => e.EGYSEGNEV)
                                  .Where(e => e.AKTIVEGYSEG == "I")
                                  .Select
                                   (e =>
                                       new
                                       {
                                           e.ID_EGYSEG,
                                           e.BELSOKOD,
                                           e.EGYSEGNEV,
                                           e.AKTIVEGYSEG,
                                           e.RENDSZERTIPUS,
                                           e.JELENTOKOD,
                                           e.KOTET,
                                           e.FI_HISTMINTA,
                                           EESZT = db.EGYSPARAM.Where(p => p.IF_EGYSEG == e.ID_EGYSEG && p.IF_PARAM == "Y1")
                                                     .Select(p => p.Egysparam)
                                                     .DefaultIfEmpty()
                                                     .Max(),
                                           EESZT_KOD = db.EGYSPARAM.Where(p => p.IF_EGYSEG == e.ID_EGYSEG && p.IF_PARAM == "Y2")
                                                     .Select(p => p.Egysparam)
                                                     .DefaultIfEmpty()
                                                     .Max(),
                                           HasEgyutt = origin == "EgyuttEgys"
                                                         ? db.EGYSEG_EGYUTT.Any(d => d.FI_EGYSEG_EGYUTT == e.ID_EGYSEG && d.FI_EGYSEG == egyseg)
                                                         : db.EGYSEG_KARTONOZO.Any(d => d.IF_KARTONPAR == e.ID_EGYSEG && d.IF_EGYSEG == egyseg)
                                       }
                                   )
                                  .Select
                                   (t =>
                                       new EgysegKarbListRecJel(t.ID_EGYSEG,
                                                                t.BELSOKOD,
                                                                t.EGYSEGNEV,
                                                                t.AKTIVEGYSEG,
                                                                t.RENDSZERTIPUS,
                                                                t.JELENTOKOD,
                                                                t.KOTET,
                                                                t.FI_HISTMINTA,
                                                                t.EESZT,
                                                                t.EESZT_KOD,
                                                                t.HasEgyutt)
                                   );
                // Only here is the query sent to the database, so any failure in it is raised
                // inside this try.
                return (await eintezmeny.ToListAsync());
            }
            catch (DbUpdateException e)
            {
                // The inner exception's message is preferred because it usually carries the
                // provider's error text.
                LogTableInsert("EgysegList", "select", e.InnerException?.Message ?? e.Message, GetKezelo());
            }
            catch (Exception e)
            {
                LogTableInsert("EgysegList", "select", e.InnerException?.Message ?? e.Message, GetKezelo());
            }

            // Reached only after an exception, so callers must tell null (failure) apart from an
            // empty list (no active units).
            return (null);
        }
    }
}
