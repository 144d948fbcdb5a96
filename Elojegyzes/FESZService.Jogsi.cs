/*
 * Reads the driving-licence or eligibility records of the FE_JOGSI table, joined to FE_JOGSI_TIPUS
 * for the type name, and maps them to FeJogsiRec objects. Query errors are logged through
 * As.LogTableInsert, and the caller then gets an empty list.
 */
using System;
using Elojegyzes.Models.Fesz;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Elojegyzes;
using Microsoft.AspNetCore.Http;
using System.Security.Claims;

namespace Elojegyzes
{
    public partial class FESZService
    {
        /// <summary>
        /// tipus chooses the filter: "Q" matches on the employee id, "C" matches on the record id,
        /// and any other value returns no rows. tip 0 gives full detail, while any other value
        /// masks the per-record fields.
        /// </summary>
        public List<FeJogsiRec> GetJogsi(decimal id, string tipus, int tip)
        {
            try
            {
                // The filter reads as (employee match and "Q") or (record id match and "C"),
                // because && binds tighter than ||. The inner join drops records that have no
                // matching type row.
                return (
                    from j in Db.FE_JOGSI
                    join f in Db.FE_JOGSI_TIPUS on j.FI_JTIPUS equals f.ID_JTIPUS
                    where j.FI_MUNKAVALLALO == id && tipus == "Q" || j.ID_JOGSI == id && tipus == "C"
                    orderby j.ERVENYESSEGE
                    select new
                    {
                        // When tip is not 0, the id becomes -9, the type and Eredmeny become
                        // empty, Elvart becomes "N" and the validity date becomes null.
                        Id_jogsi = tip == 0 ? j.ID_JOGSI : -9,
                        Fi_jtipus = j.FI_JTIPUS,
                        Fi_munkavallalo = j.FI_MUNKAVALLALO,
                        Eng_szama = j.ENG_SZAMA,
                        End_tipus = tip == 0 ? j.ENG_TIPUS : "",
                        Fi_munkakor = j.FI_MUNKAKOR,
                        Elvart = tip == 0 ? j.ELVART : "N",
                        Ervenyessge = tip == 0 ? j.ERVENYESSEGE : null,
                        Megszerz_datum = j.MEGSZERZ_DATUM,
                        Fok = j.FOK,
                        Csoport = j.CSOPORT,
                        Kategoria = j.KATEGORIA,
                        Osszeg = j.OSSZEG,
                        Ev = j.EV,
                        Rogz_datum = j.ROGZ_DATUM,
                        Megnev = f.NEV,
                        Eredmeny = tip == 0 ? (j.ENG_TIPUS == "A" ? "Alkalmas" :
                          j.ENG_TIPUS == "N" ? "Nem alkalmas" : "Korlátozással alkalmas") : ""
                    } into t
                    select new FeJogsiRec(
                        t.Id_jogsi,
                        (decimal)t.Fi_jtipus,
                        (decimal)t.Fi_munkavallalo,
                        t.Eng_szama,
                        t.End_tipus,
                        t.Fi_munkakor,
                        t.Elvart,
                        t.Ervenyessge,
                        t.Megszerz_datum,
                        t.Fok,
                        t.Csoport,
                        t.Kategoria,
                        t.Osszeg,
                        t.Ev,
                        t.Rogz_datum,
                        t.Megnev,
                        t.Eredmeny)
                 ).ToList();

            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert(nameof(GetJogsi), "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert(nameof(GetJogsi), "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            // The method reaches this line only after an exception, so failures look the same as a
            // query with no matches.
            return new List<FeJogsiRec>();
        }
    }
}
