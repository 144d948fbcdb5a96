/*
 * Reads rows from the database context Db with Entity Framework Core and returns them as lists of
 * records for editing office hours and choosing examination types. The two office-hour queries
 * differ only in their filter: one filters on a worker id and the other on a unit id, both keeping
 * periods that start on or after a given date. The type query returns only entries whose ARCHIV
 * flag is "N". Every method catches any exception, writes it to a log table through As, and
 * returns an empty list, so callers cannot tell a failed query from an empty one.
 */
using Microsoft.EntityFrameworkCore;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using static Elojegyzes.Models.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elojegyzes.Bll
{
    public partial class ElojegyzesService
    {
        /// <summary>
        /// Returns the office-hour periods of the worker id_kezelo whose start date is on or after
        /// kezd.
        /// </summary>
        public List<AktivRendidoRec> GetAktivRendidoEdit(decimal id_kezelo, DateTime kezd)
        {
            try
            {

                string[] napnev = { "Vasárnap", "Hétfő", "Kedd", "Szerda", "Csütörtök", "Péntek", "Szombat" };

                // The first Select narrows the query to start, stop and day. The records are then
                // built with an empty day name. Distinct drops repeated records before the list is
                // materialised.
                var rendelesiNapok = Db.Rendelesi_Nap

                 .Where(r => (int)r.DolgozoId == id_kezelo && r.StartDatum >= kezd) //decimal, int miatt kell a (int) konvertálás!!!
                 .OrderBy(r => r.Kezd)
                 .Select(r => new
                 {
                     Kezd = r.StartDatum,
                     Vege = r.StopDatum,
                     Nap = r.Nap,
                     Napnev = ""

                 })

                 .Select(t => new AktivRendidoRec(t.Kezd, t.Vege, t.Nap, t.Napnev))
                 .Distinct()

                 .ToList();
                return rendelesiNapok;
            }
            catch (DbUpdateException ex)
            {
                // Logs under the method name with action "select", preferring the inner
                // exception's message when there is one.
                As.LogTableInsert("GetAktivRendidoEdit", "select", (ex.InnerException != null ? ex.InnerException.Message : ex.Message), As.GetKezelo());
                return new List<AktivRendidoRec>();
            }
            catch (Exception ex)
            {
                // Any other exception is logged the same way, so the method returns an empty list
                // instead of throwing.
                As.LogTableInsert("GetAktivRendidoEdit", "select", (ex.InnerException != null ? ex.InnerException.Message : ex.Message), As.GetKezelo());
                return new List<AktivRendidoRec>();
            }
        }
        /// <summary>
        /// Same query as GetAktivRendidoEdit, but filtered by the unit id EgysegId, which is
        /// compared directly without a cast.
        /// </summary>
        public List<AktivRendidoRec> GetAktivRendidoEditEgyseg(decimal id_egyseg, DateTime kezd)
        {
            try
            {

                string[] napnev = { "Vasárnap", "Hétfő", "Kedd", "Szerda", "Csütörtök", "Péntek", "Szombat" };

                var rendelesiNapok = Db.Rendelesi_Nap
                 .Where(r => r.EgysegId == id_egyseg && r.StartDatum >= kezd)
                 .OrderBy(r => r.Kezd)
                 .Select(r => new
                 {
                     Kezd = r.StartDatum,
                     Vege = r.StopDatum,
                     Nap = r.Nap,
                     Napnev = ""

                 })

                 .Select(t => new AktivRendidoRec(t.Kezd, t.Vege, t.Nap, t.Napnev))
                 .Distinct()

                 .ToList();
                return rendelesiNapok;
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("GetAktivRendidoEditEgyseg", "select", (ex.InnerException != null ? ex.InnerException.Message : ex.Message), As.GetKezelo());
                return new List<AktivRendidoRec>();
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetAktivRendidoEditEgyseg", "select", (ex.InnerException != null ? ex.InnerException.Message : ex.Message), As.GetKezelo());
                return new List<AktivRendidoRec>();
            }
        }
        /// <summary>
        /// Returns only examination types whose ARCHIV flag is "N", each with its id, name and
        /// minute count.
        /// </summary>
        public List<ElvegezhetoTipusRec> GetElvegezhetoTipus()
        {
            try
            {
                var vizsgalatok =
                     Db.ELVEGEZHETO_VIZSGALAT_TIPUSOK
                      .Where(e => e.ARCHIV == "N")
                      .Select(e => new
                      {
                          Id = e.ID_V_TIPUS,
                          Megnev = e.MEGNEV,
                          Perc = e.PERC
                      })
                      .Select(t => new ElvegezhetoTipusRec(t.Id, t.Megnev, (int)t.Perc))
                      .ToList();
                return vizsgalatok;
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("GetElvegezhetoTipus", "select", (ex.InnerException != null ? ex.InnerException.Message : ex.Message), As.GetKezelo());
                return new List<ElvegezhetoTipusRec>();
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetElvegezhetoTipus", "select", (ex.InnerException != null ? ex.InnerException.Message : ex.Message), As.GetKezelo());
                return new List<ElvegezhetoTipusRec>();
            }
        }
    }
}
