/*
 * Reads site records with their employer name and the count of matching FE_UZEM rows, optionally
 * narrowed by a validity day or an employer, and returns them sorted by NEV. Any exception is
 * logged and turned into an empty list, so callers cannot tell a failure from an empty result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elojegyzes.Data;
using Elojegyzes.Models.Fesz;

namespace Elojegyzes
{
    public partial class FESZService
    {
        /// <summary>
        /// Filters apply only for tipus "N" with a day, or "M" with an employer; any other
        /// combination returns every site.
        /// </summary>
        public List<FeszTelephelyRec> GetFeszTelephely(string tipus, DateTime? ervenyes = null, decimal? id_munkaado = null)
        {
            try
            {
                // Mod_sor is the first matching MUNKAADO_NEVE, or null when no employer matches;
                // db counts FE_UZEM rows pointing at the site.
                var query = Db.FE_TELEPHELY.Select(t => new FeszTelephelyRec
                {
                    ID_TELEPHELY = t.ID_TELEPHELY,
                    FI_MUNKAADO = t.FI_MUNKAADO,
                    FI_IRSZ = t.FI_IRSZ,
                    VAROS = t.VAROS,
                    UTCA = t.UTCA,
                    JELLEG = t.JELLEG,
                    NEV = t.NEV,
                    szerzodes_e = t.szerzodes_e,
                    szerzodes_v = t.szerzodes_v,
                    ervenyes_e = t.ervenyes_e,
                    ervenyes_v = t.ervenyes_v,
                    Mod_sor = Db.FE_MUNKAADO.Where(m => m.ID_MUNKAADO == t.FI_MUNKAADO).Select(m => m.MUNKAADO_NEVE).FirstOrDefault(),
                    sap_kostl = t.sap_kostl,
                    KAT_A = t.KAT_A,
                    KAT_B = t.KAT_B,
                    KAT_C = t.KAT_C,
                    KAT_D = t.KAT_D,
                    DIJ_A = t.DIJ_A,
                    DIJ_B = t.DIJ_B,
                    DIJ_C = t.DIJ_C,
                    DIJ_D = t.DIJ_D,
                    LEZAR = t.LEZAR,
                    FI_KEZELO = t.FI_KEZELO,
                    MODDATUM = t.MODDATUM,
                    IDEGEN_KOD = t.IDEGEN_KOD,
                    db = Db.FE_UZEM.Where(e => e.FI_TELEPHELY == t.ID_TELEPHELY).Count()
                });
                if (tipus == "N" && ervenyes != null)
                {
                    var evnap = ervenyes.Value;
                    // A site counts as valid on the day when its start is on or before it and its
                    // end is null or on or after it.
                    query = query.Where(t => t.ervenyes_e <= evnap && (t.ervenyes_v == null || t.ervenyes_v >= evnap));
                }
                else if (tipus == "M" && id_munkaado != null)
                {
                    query = query.Where(t => t.FI_MUNKAADO == id_munkaado);
                    // For "M" the day is optional; without it all the employer's sites are
                    // returned.
                    if (ervenyes != null)
                    {
                        var evnap = ervenyes.Value;
                        query = query.Where(t => t.ervenyes_e <= evnap && (t.ervenyes_v == null || t.ervenyes_v >= evnap));
                    }
                }
                // The query is deferred and only runs here, inside the try.
                return query.OrderBy(t => t.NEV).ToList();
            }
            catch (Exception ex)
            {
                // The inner exception's message is logged when there is one, otherwise the outer
                // one.
                As.LogTableInsert("GetFeszTelephely", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<FeszTelephelyRec>();
            }
        }
    }
}
