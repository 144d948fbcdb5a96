/*
 * Reads every FE_VIZSGALAT_SABLON row into FeVizsgalatSablonListRec records holding its ID, name
 * and matching EGYSEG name, logging and returning null on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes;

public partial class AdminService
{
    public List<FeVizsgalatSablonListRec> VizsgalatSablonList()
    {
        try
        {
            // ToList runs the query inside the try, so database errors reach the catch blocks;
            // FirstOrDefault gives a null unit name when no EGYSEG row matches.
            return db.FE_VIZSGALAT_SABLON
                .Select(s => new
                {
                    Id_Fe_V_Sabl = s.ID_FE_V_SABLON,
                    Fi_Egyseg = s.ID_EGYSEG,
                    Megnev = s.MEGNEV,
                    Egyseg = db.EGYSEG
                        .Where(e => e.ID_EGYSEG == s.ID_EGYSEG)
                        .Select(e => new { Egys = e.EGYSEGNEV })
                        .Select(e => e.Egys)
                        .FirstOrDefault()
                })
                .Select(t => new FeVizsgalatSablonListRec(t.Id_Fe_V_Sabl, t.Megnev, t.Egyseg))
                .ToList();
        }
        catch (DbUpdateException ex)
        {
            // The log prefers the inner exception's message and records GetKezelo's value with it.
            LogTableInsert(nameof(VizsgalatSablonList), "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
        }
        catch (Exception ex)
        {
            LogTableInsert(nameof(VizsgalatSablonList), "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
        }

        // This is reached only after a logged failure, so callers must handle null rather than an
        // empty list.
        return null;
    }
}
