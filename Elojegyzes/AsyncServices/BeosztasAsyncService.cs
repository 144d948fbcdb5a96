/*
 * Exposes one async lookup that hands an ID-based filter to AdminService and returns the resulting
 * list unchanged.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Threading.Tasks;
using Elojegyzes.Bll.Services;
using Elojegyzes.Data;

namespace Elojegyzes.AsyncServices
{
    public class BeosztasAsyncService
    {
        private readonly EloDbContext db;
        private readonly AdminService As;

        public BeosztasAsyncService(EloDbContext db, AdminService As)
        {
            this.db = db;
            this.As = As;
        }


        public async Task<List<BeosztottakListTeljesRec>> BeosztottakList(int CsopVezID)
        {
            // The predicate keeps records whose Fkcsoportvezid equals CsopVezID and is passed to
            // AdminService, which produces the list.
            var res = await As.BeosztottList(x => x.Fkcsoportvezid == CsopVezID);
            return res;
        }
    }
}
