using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Data.Entities.Dictionary;
using Elojegyzes.Data.Tarolo;
using Elojegyzes.Models.AdminModel;
using Elojegyzes.Models.OtherModel;
using Elojegyzes.Models.UserModel;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes
{
    public partial class SzotarService
    {
        /// <summary>
        /// Returns null both when no procedure has this id and when the query fails, so callers
        /// cannot tell them apart.
        /// </summary>
        public async Task<BeavKodRec?> BeavEdit(decimal Id_Beav)
        {
            try
            {
                return await Db._BEAV.Where(b => b.ID_BEAV == Id_Beav).Select(b => new BeavKodRec(b.ID_BEAV, b.BEAVKOD, b.BEAVNEV, b.NEMETPONT, b.BEAVERV, b.FEKVOKOD, b.JELENTHETO)).FirstOrDefaultAsync();
            }
            catch (DbUpdateException ex)
            {
                // Logs the inner exception's message when there is one, under the current kezelo.
                As.LogTableInsert("BeavEdit", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("BeavEdit", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }

            return null;
        }

        public async Task<IReadOnlyCollection<GetBekorvRec>> FilterBekorvByKodNev(string kod)
        {
            // Only non-archived users with both code and name filled. kod matches part of either,
            // and errors reach the caller.
            return await Db.BEKORV.Where(t => t.ARCHIV == "N" && t.BELEPOKOD != "" && t.KEZELONEV != "" && (t.BELEPOKOD.Contains(kod) || t.KEZELONEV.Contains(kod))).OrderBy(t => t.KEZELONEV)
                .Select(t => new GetBekorvRec(Convert.ToInt32(t.ID_BEKORV), t.BELEPOKOD, t.KEZELONEV, t.ARCHIV)).ToListAsync();
        }

        public async Task<IReadOnlyCollection<GetBekuldoRec>> FilterBekuldoByKodNev(string kod)
        {
            // Unlike the user search, blank codes or names are kept.
            return await Db._BEKULDO.Where(t => t.ARCHIV == "N" && (t.BEKULDOKOD.Contains(kod) || t.BEKULDONEV.Contains(kod))).OrderBy(t => t.BEKULDONEV)
                .Select(t => new GetBekuldoRec(Convert.ToInt32(t.ID_BEKULDO), t.BEKULDOKOD, t.BEKULDONEV, t.ARCHIV)).ToListAsync();
        }
    }
}
