/*
 * Two lookups turn a comma-separated id string into a set of decimal keys and return the children
 * of those parents: sites whose FI_MUNKAADO is in the set, and units whose FI_TELEPHELY is in the
 * set. Each row carries its id, name, parent key, a false flag and a count of its own children.
 * Null or empty input returns null, while a query failure is logged through As.LogTableInsert and
 * returns an empty list.
 */
using Elojegyzes.Data;
using Elojegyzes.Models.Fesz;

namespace Elojegyzes
{
    public partial class FESZService
    {
        public List<FeszTelephelyRecRec> GetFeszTelephelyTobb(string? ertek)
        {
            if (ertek == null || ertek == "")
            {
                return null;
            }
            // Quotes and every "title," marker are stripped before splitting, so "'title,3,5,3'"
            // yields the keys {3, 5}.
            string[] ts = ertek.Replace("'", "").Replace("title,", "").Split(",");
            var ids = new HashSet<decimal>();
            foreach (string t in ts)
            {
                // decimal.Parse throws on any non-numeric piece, including an empty one from a
                // trailing comma, and this runs outside the try, so that exception reaches the
                // caller unlogged.
                ids.Add(decimal.Parse(t));
            }
            var euids = ids.ToHashSet();
            try
            {
                // The child count comes from FE_UZEM rows pointing at each site.
                return Db.FE_TELEPHELY.Where(t => euids.Contains(t.FI_MUNKAADO)).Select(t => new { t.ID_TELEPHELY, t.NEV, t.FI_MUNKAADO, valsz = false, db = Db.FE_UZEM.Count(w => w.FI_TELEPHELY == t.ID_TELEPHELY) }).Select(s => new FeszTelephelyRecRec(s.ID_TELEPHELY, s.NEV, s.FI_MUNKAADO, s.valsz,s.db)).ToList();
            }
            catch (Microsoft.EntityFrameworkCore.DbUpdateException dbex)
            {
                As.LogTableInsert("GetFeszTelephelyTobb", "select", dbex.InnerException?.Message ?? dbex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetFeszTelephelyTobb", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            // Reached only after a failure has been logged.
            return new List<FeszTelephelyRecRec>();
        }
        public List<FeszUzemRecRec> GetFeszUzemTobb(string? telep)
        {
            if (telep == null || telep == "")
            {
                return null;
            }
            // Same parsing as the site lookup, but this input's marker is "titletelep,".
            string[] ts = telep.Replace("'", "").Replace("titletelep,", "").Split(",");
            var ids = new HashSet<decimal>();
            foreach (string t in ts)
            {
                ids.Add(decimal.Parse(t));
            }
            var euids = ids.ToHashSet();
            try
            {
                // The child count comes from FE_MUNKAKOR rows pointing at each unit.
                return Db.FE_UZEM.Where(t => euids.Contains(t.FI_TELEPHELY)).Select(t => new { t.ID_UZEM, t.NEV, t.FI_TELEPHELY, valsz = false, db = Db.FE_MUNKAKOR.Count(w => w.FI_UZEM == t.ID_UZEM) }).Select(s => new FeszUzemRecRec(s.ID_UZEM, s.NEV, s.FI_TELEPHELY, s.valsz, s.db)).ToList();
            }
            catch (Microsoft.EntityFrameworkCore.DbUpdateException dbex)
            {
                As.LogTableInsert("GetFeszUzemTobb", "select", dbex.InnerException?.Message ?? dbex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetFeszUzemTobb", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            return new List<FeszUzemRecRec>();
        }
    }
}
