/*
 * Reads the office-hour rows stored for one operator under one activation, joins each row to its
 * operator to get the operator's name, and returns them as RendidoOrvosRecord values with a
 * readable weekday name. Any exception during the read is logged and null is returned instead of a
 * list.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using static Elojegyzes.Models.Model;
using HtmlAgilityPack;
using LinqToDB;
using LinqToDB.EntityFrameworkCore;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using System.Data;

namespace Elojegyzes.Bll
{
    public partial class ElojegyzesService
    {
        /// <summary>
        /// Returns one record per office-hour row matching both id and aktivid, an empty list if
        /// none match, or null after a logged failure.
        /// </summary>
        public List<RendidoOrvosRecord>? GetRendidoOrvosOld(decimal id, int aktivid)
        {
            try
            {
                // Index is the stored day number, starting at Sunday: Nap 0 gives "Vasárnap" and
                // Nap 1 gives "Hétfő".
                string[] Ls_nap = new[] { "Vasárnap", "Hétfő", "Kedd", "Szerda", "Csütörtök", "Péntek", "Szombat" };
                // Deferred query. Nothing runs against the database until ToList below, so its
                // errors are raised inside this try block.
                var query = from r in Db.RendelesiIdo
                            join k in Db.KEZELO
                            on r.FI_KEZELO equals k.ID_KEZELO
                            where r.FI_KEZELO == id && r.AktivalasId == aktivid
                            select new
                            {
                                Id = r.Id,
                                Nap= r.Nap,
                                Napnev = Ls_nap[r.Nap],
                                Mettol = r.Mettol,
                                Meddig = r.Meddig,
                                Fi_kezelo = r.FI_KEZELO,
                                Kezelo = k.KEZELONEV,
                                Archiv = r.Archiv,
                                Het = r.Het,
                                Kezd = r.Kezd,
                                Moddatum = r.MODDATUM,
                                Aktiv = r.Aktiv,
                                Vege = r.Vege,
                                Paros = r.Paros,
                                Fi_kezeloszoba = r.FI_KEZELOSZOBA,
                                Id_temp = r.Id
                            };
                // Id is passed twice, filling both the Id and Id_temp positions, and the last
                // field is set to an empty string.
                return query.Select(t => new RendidoOrvosRecord(
                                t.Id,
                                t.Nap,
                                t.Napnev,
                                t.Mettol,
                                t.Meddig,
                                (decimal)t.Fi_kezelo,
                                t.Kezelo,
                                t.Archiv,
                                t.Het,
                                t.Kezd,
                                t.Moddatum,
                                t.Aktiv,
                                t.Vege,
                                t.Paros,
                                t.Fi_kezeloszoba,
                                t.Id_temp,
                                "")).ToList();

            }
            catch (DbUpdateException ex)
            {
                // Logs the inner exception's message when there is one, otherwise the outer
                // message.
                As.LogTableInsert("GetRendidoOrvosOld", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetRendidoOrvosOld", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            // Reached only after one of the catch blocks has run.
            return null;
        }

    }
}
