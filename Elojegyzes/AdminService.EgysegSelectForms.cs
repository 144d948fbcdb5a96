/*
 * Lists the active units that still have an upcoming appointment time, sorted by unit name, as
 * selection rows. The query runs in the database. On any exception the message is written to the
 * log table together with the value of GetKezelo, and the caller gets null instead of a list.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using LinqToDB;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using System.Data;
using System.Security.Cryptography;
using System.Text.Json;

namespace Elojegyzes
{
    public partial class AdminService
    {
        public List<EgysegSelectWithNyomt> GetEgysegSelectForms(string type)
        {
            try
            {
                // A unit qualifies only if its flag equals "I" and at least one RENDELESI_IDOK row
                // points to it with a start at or after the current time, so units with only past
                // slots are left out.
                return db.EGYSEG
                    .Where(e => e.AKTIVEGYSEG == "I" 
                    && ((from r in db.RENDELESI_IDOK 
                    where r.FI_EGYSEG == (decimal?)e.ID_EGYSEG 
                    && r.KEZD >= DateTime.Now 
                    select r.ID_RENDIDO).Count()) > 0 
                    )
                    .OrderBy(e => e.EGYSEGNEV)
                    .Select(e => new 
                    {
                        // Jel starts false and Szures starts empty for every row.
                        Id_egyeg = e.ID_EGYSEG,
                        Egysegnev = e.EGYSEGNEV,
                        Rtipus = e.RENDSZERTIPUS,
                        Belsokod = e.BELSOKOD,
                        Jelentokod = e.JELENTOKOD,
                        Jel = false,
                        Szures = ""
                    })
                    .Select(t => new EgysegSelectWithNyomt(
                        t.Id_egyeg, // decimal
                        t.Egysegnev, // string
                        t.Rtipus, // string
                        t.Belsokod, // string
                        t.Jelentokod, // string
                        t.Jel,
                        t.Szures
                    ))
                    .Distinct()
                    .ToList();
            }
            catch (DbUpdateException ex)
            {
                LogTableInsert("GetEgysegSelectForms", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            }
            catch (Exception ex)
            {
                LogTableInsert("GetEgysegSelectForms", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            }
            // Reached only after a caught exception, so callers must handle null.
            return null;
        }

    }
}
