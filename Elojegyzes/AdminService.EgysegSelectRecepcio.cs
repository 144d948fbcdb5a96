/*
 * Both methods read active units (AKTIVEGYSEG equal to "I") from the database, sorted by unit
 * name, and turn them into selection-list items whose selection flag starts as false. One method
 * returns every active unit; the other returns only those with upcoming reception times. If a
 * query throws, the message is written to the log table with the current operator, and null is
 * returned instead of a list.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using LinqToDB.Mapping;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.Extensions.Caching.Memory;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Elojegyzes;

public partial class AdminService
{
    public List<EgysegSelectWithNyomt> GetEgysegSelectRecepcio()
    {
        try
        {
            // The anonymous projection fixes Jel to false, so no unit starts out selected; the
            // last constructor argument is always an empty string.
            var rendek = db.EGYSEG
                .Where(e => e.AKTIVEGYSEG == "I")
                .OrderBy(e => e.EGYSEGNEV).Select(e => new
                {
                    Id_egyeg = e.ID_EGYSEG,
                    Egysegnev = e.EGYSEGNEV,
                    Rtipus = e.RENDSZERTIPUS,
                    Belsokod = e.BELSOKOD,
                    Jelentokod = e.JELENTOKOD,
                    Jel = false
                }).Select(t => new EgysegSelectWithNyomt(t.Id_egyeg, t.Egysegnev, t.Rtipus, t.Belsokod, t.Jelentokod, t.Jel, "")).ToList();
            return rendek;
        }
        catch (DbUpdateException ex)
        {
            LogTableInsert(nameof(GetEgysegSelectRecepcio), "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
        }
        catch (Exception ex)
        {
            LogTableInsert(nameof(GetEgysegSelectRecepcio), "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
        }
        // Callers get null rather than an empty list after a logged failure, so they must check
        // for it.
        return null;
    }

    public List<EgysegSelectMore> GetEgysegSelectMore(string tip)
    {
        try
        {
            // A unit is kept only if at least one RENDELESI_IDOK row points to it through
            // FI_EGYSEG with KEZD at or after the current time. A unit whose times all lie in the
            // past is left out.
            var rendek = db.EGYSEG
                .Where(e => e.AKTIVEGYSEG == "I" &&
                (db.RENDELESI_IDOK
                .Where(r => r.FI_EGYSEG == (decimal?)e.ID_EGYSEG && r.KEZD >= DateTime.Now).Select(r => r.ID_RENDIDO).Count()) > 0)
                .OrderBy(e => e.EGYSEGNEV).Select(e => new
                {
                       Id_egyeg = e.ID_EGYSEG,
                       Egysegnev = e.EGYSEGNEV,
                       Rtipus = e.RENDSZERTIPUS,
                       Belsokod = e.BELSOKOD,
                       Jelentokod = e.JELENTOKOD,
                       Jel = false
                }).Select(t => new EgysegSelectMore(t.Id_egyeg, t.Egysegnev, t.Rtipus, t.Belsokod, t.Jelentokod, t.Jel)).ToList();
            return rendek;
        }
        catch (DbUpdateException ex)
        {
            LogTableInsert(nameof(GetEgysegSelectMore), "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
        }
        catch (Exception ex)
        {
            LogTableInsert(nameof(GetEgysegSelectMore), "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
        }
        // As above, null here means the query failed and was logged.
        return null;
    }
}
