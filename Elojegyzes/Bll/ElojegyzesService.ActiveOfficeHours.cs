/*
 * Reads upcoming rows of the Rendelesi_Nap set, those whose StartDatum is not earlier than the
 * current time, for one DolgozoId or one EgysegId, and maps them to records. Each method builds
 * its query in three steps: filter and order the entities, project to an anonymous shape, then
 * project that into a record, and runs it with Distinct and ToList. On an exception each method
 * logs the method name, "select", the message and an id through As.LogTableInsert, then returns an
 * empty list. Because of this, a caller cannot tell a failed read from a result with no rows.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using static Elojegyzes.Models.Model;
using HtmlAgilityPack;
using Microsoft.AspNetCore.Hosting;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Security.Claims;
using System.Security.Cryptography;
using static System.Net.Mime.MediaTypeNames;

namespace Elojegyzes.Bll;

public partial class ElojegyzesService
{
    /// <summary>
    /// Returns the upcoming slots of one DolgozoId. Each record starts with Mod and Torol set to
    /// false, and Kezd_alap and Vege_alap hold copies of the start and stop values next to Kezd and
    /// Vege. The belepo argument is used only as the id in the error log.
    /// </summary>
    public List<RendidoUpdRec> RendidoUpd(decimal id_kezelo, decimal belepo)
    {
        try
        {
            // The filter compares against DateTime.Now, the server's local time. At 10:00, a slot
            // that began at 09:00 the same day is no longer returned.
            var query =
                from r in Db.Rendelesi_Nap
                where r.DolgozoId == id_kezelo
                   && r.StartDatum >= DateTime.Now
                orderby r.Kezd
                select r;
            var query_2 = from r in query
                          select new
                          {
                              Mod = false,
                              Torol = false,
                              Kezd = r.StartDatum,
                              Vege = r.StopDatum,
                              Nap = r.Nap,
                              Szoba = r.FI_KEZELOSZOBA,
                              Kezd_alap = r.StartDatum,
                              Vege_alap = r.StopDatum,
                          };

            var result = from t in query_2
                         select new RendidoUpdRec(
                             t.Mod,
                             t.Torol,
                             t.Kezd,
                             t.Vege,
                             t.Nap,
                             (int)t.Szoba,
                             t.Kezd_alap,
                             t.Vege_alap);
            // Distinct merges rows that match in every projected value. Two rows with the same
            // start, stop, day and room give one record.
            return result.Distinct().ToList();
        }
        catch (Exception ex)
        {
            // Logs the inner exception's message when there is one, since a database error usually
            // carries its detail there, and otherwise the outer message.
            As.LogTableInsert("RendidoUpd", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, belepo);
            var result = new List<RendidoUpdRec>();
            return result;
        }
    }
    /// <summary>
    /// Uses the same filter as RendidoUpd but projects only start, stop and day, plus an empty
    /// Napnev.
    /// </summary>
    public List<AktivRendidoRec> GetAktivRendido(decimal id_kezelo)
    {
        try
        {
            var query =
                from r in Db.Rendelesi_Nap
                where r.DolgozoId == id_kezelo
                   && r.StartDatum >= DateTime.Now
                orderby r.Kezd
                select r;
            var query_2 = from r in query
                          select new
                          {
                              Kezd = r.StartDatum,
                              Vege = r.StopDatum,
                              Nap = r.Nap,
                              Napnev = "",
                          };

            var result = from t in query_2
                         select new AktivRendidoRec(
                             t.Kezd,
                             t.Vege,
                             t.Nap,
                             t.Napnev);
            return result.Distinct().ToList();
        }
        catch (DbUpdateException ups)
        {
            // The DbUpdateException branch does the same as the general branch below: it logs
            // id_kezelo and returns an empty list.
            As.LogTableInsert("GetAktivRendido", "select", ups.InnerException == null ? ups.Message : ups.InnerException.Message, id_kezelo);
            var result = new List<AktivRendidoRec>();
            return result;
        }
        catch (Exception ex)
        {
            As.LogTableInsert("GetAktivRendido", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, id_kezelo);
            var result = new List<AktivRendidoRec>();
            return result;
        }
    }

    /// <summary>
    /// Works like GetAktivRendido but filters on EgysegId instead of DolgozoId. Because Distinct
    /// runs after the projection, identical slots from different workers of the unit collapse into
    /// one record.
    /// </summary>
    public List<AktivRendidoRec> GetAktivRendidoEgyseg(decimal egyseg)
    {
        try
        {
            var query =
                from r in Db.Rendelesi_Nap
                where r.EgysegId == egyseg
                   && r.StartDatum >= DateTime.Now
                orderby r.Kezd
                select r;
            var query_2 = from r in query
                          select new
                          {
                              Kezd = r.StartDatum,
                              Vege = r.StopDatum,
                              Nap = r.Nap,
                              Napnev = "",
                          };

            var result = from t in query_2
                         select new AktivRendidoRec(
                             t.Kezd,
                             t.Vege,
                             t.Nap,
                             t.Napnev);
            return result.Distinct().ToList();
        }
        catch (DbUpdateException ups)
        {
            // Here egyseg is logged as the id, in both catch branches.
            As.LogTableInsert("GetAktivRendidoEgyseg", "select", ups.InnerException == null ? ups.Message : ups.InnerException.Message, egyseg);
            var result = new List<AktivRendidoRec>();
            return result;
        }
        catch (Exception ex)
        {
            As.LogTableInsert("GetAktivRendidoEgyseg", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, egyseg);
            var result = new List<AktivRendidoRec>();
            return result;
        }
    }
}
