/*
 * Service methods that read and write planning data through the Db context. They look up a form ID
 * by tech and unit, add a unit–BNO link only when it is missing, list restrictions by history
 * type, fetch one history row, and list or resolve earlier examinations. Several methods catch
 * errors and return an empty result or a marker string instead of throwing.
 */
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using static Elojegyzes.Models.Model;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Elojegyzes
{
    public partial class FESZService
    {
        public async Task<int> GetTechIDsync(string tech, decimal egyseg)
        {
             // Returns 0 when no form matches both tech and unit, the int default from
             // FirstOrDefaultAsync.
             int result =  await Db.Forms.Where(f => f.TECH == tech && f.FI_EGYSEG == egyseg).Select(f => f.ID_FORMS).FirstOrDefaultAsync();
            return result;
        }
        public async Task<string> InsertBnoStarsync(decimal egyseg, decimal id)
        {
            try
            {
                var rres = await Db.EGYSBNO.Where(e => e.IF_EGYSEG == egyseg && e.IF_BNO == id).FirstOrDefaultAsync();
                // A row is added only when this unit and BNO pair is absent, so repeated calls
                // don't duplicate the link.
                if (rres == null)
                {
                    EGYSBNO x = new EGYSBNO();
                    x.IF_BNO = id;
                    x.IF_EGYSEG = egyseg;
                    Db.EGYSBNO.Add(x);
                    As.DbLog("EGYSBNO|" + id.ToString(), "save", JsonConvert.SerializeObject(x), "BnoStar");
                    Db.SaveChanges();
                }
            }
            catch (System.Exception ex)
            {
                As.LogTableInsert("BnoStar", "select", (ex.InnerException?.Message ?? ex.Message), As.GetKezelo());
                // The error is logged and the Cc("*") result is returned; an empty string means
                // the link was saved or already existed.
                return Cc("*");
            }
            return "";
        }
        public async Task<List<KorlatozasokRec>> GetKorlatozasok(decimal hist)
        {
            List<KorlatozasokRec> result = new List<KorlatozasokRec>();
            try
            {
                result = await Db.KORLATOZASOK.Where(e => e.H_TYPE == hist).Select(e => new KorlatozasokRec(e.ID_KORLATOZAS, e.FI_KORL_TIPUS, e.FI_VIZSGALAT, e.JELLEG, e.SZOVEG, e.TIPUSNEV, e.JELLEGNEV)).ToListAsyncSafe();
            }
            catch (System.Exception ex)
            {
                // On failure the empty list built above is returned.
                Cc(ex.Message);
            }
            return result;
        }
        public async Task<HistoryViewRec> GetTechnologiaByID(decimal id)
        {
            // First() throws when no history row has this ID.
            var result = (await Db.HistoryView().Where(a => a.ID_ELOJEGYZES == id).ToListAsyncL()).First();
            return result;
        }
        public async Task<List<KorabbiVizsgTRec>> GetNNStech(GetNNSRec s)
        {
            List<KorabbiVizsgTRec> result = new List<KorabbiVizsgTRec> ();
            try
            {
                // Keeps rows with the same TECH and PLANT whose Postponated is "Elodobott" and
                // Open is "N"; the second record field is left null.
                result = await Db.KORABBIVIZSGT.Where(a => a.TECH == s.TECH).Where(e => e.PLANT == s.PLANT).Where(e => e.Postponated == "Elodobott").Where(e => e.Open == "N").Select(e => new KorabbiVizsgTRec(e.ID_VIZSG, null, e.TECH, e.PLANT)).ToListAsyncL();
            }
            catch (Exception ex)
            {

                
            }
            // Exceptions are swallowed, so a failed query returns an empty list.
            return result;
        }
        public async Task<KorabbiVizsgText> GetNNSForbyVizsgID(decimal Id_Vizsg)
        {
            var result = await Db.KORABBIVIZSGT.Where(a => a.ID_VIZSG==Id_Vizsg).FirstOrDefaultAsync();
            // Returns null when no row has this ID; otherwise a second lookup loads the text.
            return result == null ? null : await GetKorabbiVizsgText(result.ID_VIZSG);
        }

    }
}
