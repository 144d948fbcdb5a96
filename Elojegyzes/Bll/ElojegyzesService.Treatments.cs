/*
 * Builds lists of dental procedure records to save, and deletes a visit's procedures for one
 * tooth, logging failures through the admin service instead of throwing.
 */
using System.Runtime.CompilerServices;
using Elojegyzes.Data;
using static Elojegyzes.Models.Model;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using System.Data;
using System.Data.Common;
using System.Linq.Expressions;

namespace Elojegyzes.Bll
{
    public partial class ElojegyzesService
    {
        /// <summary>
        /// Appends one record built from t1 to t11 to bfog and returns that same list. A null bfog
        /// is replaced by the list getFOGBEAVATK returns, so callers should use the return value.
        /// </summary>
        public List<SaveBeavatkRec> InsBeavatk(List<SaveBeavatkRec> bfog, long t1, long t2, long t3, string t4, long t5, int t6, string t7, string t8, string t9, long t10, string t11)
        {
            if (bfog == null) bfog = getFOGBEAVATK();

            bfog.AddRange(new List<SaveBeavatkRec>() { new SaveBeavatkRec(t1, t2, t3, t4, t5, t6, t7, t8, t9, t10, t11) });

            return bfog;
        }

        /// <summary>
        /// Removes every FOG_BEAVATK row of visit Id whose FOGSZAM equals fogszam; no match deletes
        /// nothing. It returns 0 whether or not the delete succeeded, so the result cannot signal
        /// failure.
        /// </summary>
        public int DeleteFogBeavatk(int Id, string fogszam)
        {
            try
            {
                Db.FOG_BEAVATK.RemoveRange(Db.FOG_BEAVATK.Where(x => x.FI_HISTORY == (int)Id && x.FOGSZAM == fogszam));
                Db.SaveChanges();
                // Reached only after SaveChanges succeeds; otherwise the catch logs the exception
                // message instead.
                As.LogTableInsert("DeleteFogBeavatk", "select", "ObjectSubKind " + ObjectKind.Delete500Onl.ToString(), As.GetKezelo());

            }
            catch (Exception ex)
            {
                As.LogTableInsert("DeleteFogBeavatk", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            if (Tarolo.getFog.Count > 0)
            {
                try
                {
                    string sql = "";
                    using (DbCommand cmd = Db.Database.GetDbConnection().CreateCommand())
                    {
                        cmd.CommandText = sql;
                        Db.Database.OpenConnection();
                        SqlDataReader dr = (SqlDataReader)cmd.ExecuteReader();
                        int nees = dr.RecordsAffected;
                        dr.Close();
                    }
                }
                catch (Exception ex)
                {
                    As.LogTableInsert("DeleteFogBeavatk", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                }

            }
            return 0;
        }
    }
}
