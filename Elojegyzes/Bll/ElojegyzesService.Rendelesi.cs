/*
 * Reads the RendelesiIdo rows of one unit whose Aktiv flag is "N", joined with the unit's name
 * from EGYSEG, and maps them to RendidoOrvosRecord objects. The query runs when ToList is called.
 * Any error is logged with the current user, and null is returned.
 */
#nullable disable
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using static Elojegyzes.Models.Model;
using LinqToDB;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;

namespace Elojegyzes.Bll;

public partial class ElojegyzesService
{
    public List<RendidoOrvosRecord> GetRendidoEgyseg(decimal id)
    {
        try
        {
            var days = new[] { "Vasárnap", "Hétfő", "Kedd", "Szerda", "Csütörtök", "Péntek", "Szombat" };

            // The inner join drops rows whose unit has no EGYSEG entry. The filter casts id to
            // decimal? to match the column, so rows with no unit never match.
            var items =
                from r in Db.RendelesiIdo
                join k in Db.EGYSEG on r.FI_EGYSEG equals k.ID_EGYSEG
                where r.FI_EGYSEG == (decimal?)id && r.Aktiv == "N"
                select new 
                {
                    // Id_rend and Id_temp both carry the row id. plusz joins Kezd as yyyy.MM.dd,
                    // Het and Paros with "|", for example "yyyy.MM.dd|2|<Paros>".
                    Id_rend = r.Id,
                    Nap = r.Nap,
                    Napnev = "",
                    r.Mettol,
                    r.Meddig,
                    Fi_kezelo = r.FI_EGYSEG,
                    Kezelo = k.EGYSEGNEV,
                    r.Archiv,
                    r.Het,
                    r.Kezd,
                    Moddatum = r.MODDATUM,
                    r.Aktiv,
                    r.Vege,
                    r.Paros,
                    Fi_kezeloszoba = r.FI_KEZELOSZOBA,
                    EgysegId = r.FI_EGYSEG,
                    Id_temp = r.Id,
                    plusz = r.Kezd.ToString("yyyy.MM.dd") + "|" + r.Het.ToString() + "|" + r.Paros.ToString()
                };

            // The decimal cast of Fi_kezelo cannot meet null, because the where clause already
            // required it to equal id. Query errors surface here, at ToList, inside the try.
            var doctors = items.Select(t => new RendidoOrvosRecord(
                t.Id_rend,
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
                (int)t.Fi_kezeloszoba,
                t.Id_temp,
                t.plusz
            )).ToList();

            return doctors;
        }
        catch (DbUpdateException ex)
        {
            // Logs the inner exception's message when there is one, otherwise the outer message.
            As.LogTableInsert("GetRendidoEgyseg", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
        }
        catch (Exception e)
        {
            As.LogTableInsert("GetRendidoEgyseg", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
        }

        // Reached only after an exception, so callers must handle null rather than an empty list.
        return null;
    }
}
