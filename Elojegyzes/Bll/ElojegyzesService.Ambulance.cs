using Microsoft.EntityFrameworkCore;

namespace Elojegyzes.Bll
{
    public partial class ElojegyzesService
    {
        /// <summary>
        /// Puts the diagnosis picked in the BNO picker (Id, a _BNO id) on the dental procedure
        /// beavfog (FOG_BEAVATK id); with Alap on every procedure of the visit hist instead.
        /// Returns the number of procedures changed, -1 when the save fails (logged).
        /// </summary>
        public int FogBnoToltes(int Id, bool Alap, int beavfog, int hist)
        {
            try
            {
                var sorok = Alap
                    ? Db.FOG_BEAVATK.Where(f => f.FI_HISTORY == hist).ToList()
                    : Db.FOG_BEAVATK.Where(f => f.ID_FOG_BEAVATK == beavfog).ToList();
                foreach (var f in sorok)
                {
                    f.FI_BNO = Id;
                    f.MODDATUM = DateTime.Now;
                }
                Db.SaveChanges();
                return sorok.Count;
            }
            catch (Exception ex)
            {
                As.LogTableInsert(nameof(FogBnoToltes), "update", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            return -1;
        }
        /// <summary>
        /// Sets the payment category (_FOGTERKAT code) of every dental procedure of the visit hist.
        /// Returns the number of procedures changed, -1 when the save fails (logged).
        /// </summary>
        public int FogBnoTerkat(int hist, string terkat)
        {
            try
            {
                var sorok = Db.FOG_BEAVATK.Where(f => f.FI_HISTORY == hist).ToList();
                foreach (var f in sorok)
                {
                    f.FI_FOGTERKAT = terkat;
                    f.MODDATUM = DateTime.Now;
                }
                Db.SaveChanges();
                return sorok.Count;
            }
            catch (Exception ex)
            {
                As.LogTableInsert(nameof(FogBnoTerkat), "update", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            return -1;
        }
    }
}
