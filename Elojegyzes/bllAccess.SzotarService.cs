/*
 * Searches two lookup tables for non-archived rows whose code or name contains the given text,
 * sorts them by name and turns each row into a record. Both methods query the shared Db context
 * asynchronously.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using static Elojegyzes.Data.Tarolo;
using static Elojegyzes.Models.UserModel;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes
{
    public partial class SzotarService
    {

        public async Task<IReadOnlyCollection<GetBekorvRec>> FilterBekorvByKodNev(string kod)
        {
            // Rows with an empty code or name are left out here, unlike in the sender search
            // below.
            return await Db.BEKORV.Where(t => t.ARCHIV == "N" && t.BELEPOKOD != "" && t.KEZELONEV != "" && (t.BELEPOKOD.Contains(kod) || t.KEZELONEV.Contains(kod))).OrderBy(t => t.KEZELONEV)
                .Select(t => new GetBekorvRec(Convert.ToInt32(t.ID_BEKORV), t.BELEPOKOD, t.KEZELONEV, t.ARCHIV)).ToListAsync();
        }

        public async Task<IReadOnlyCollection<GetBekuldoRec>> FilterBekuldoByKodNev(string kod)
        {
            // Only the archive flag limits this search.
            return await Db._BEKULDO.Where(t => t.ARCHIV == "N" && (t.BEKULDOKOD.Contains(kod) || t.BEKULDONEV.Contains(kod))).OrderBy(t => t.BEKULDONEV)
                .Select(t => new GetBekuldoRec(Convert.ToInt32(t.ID_BEKULDO), t.BEKULDOKOD, t.BEKULDONEV, t.ARCHIV)).ToListAsync();
        }
    }
}
