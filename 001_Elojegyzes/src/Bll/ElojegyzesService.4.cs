using System;
using System.Collections.Generic;
using System.Linq;
using static Elojegyzes.Models.Model;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes.Bll
{
    public partial class ElojegyzesService
    {
        public List<FogBNORec> getFogBno()
        {
            // Any failure is logged with the current operator and null is returned, so callers
            // must tell null apart from an empty list.
            try
            {
                // The first projection limits the columns read to the three the record needs.
                return Db._BNO
                    .Where(b => b.BNOERV == "I" && b.EGYSEG == "FOG")
                    .Select(b => new { Id_bno = b.ID_BNO, bnokod = b.BNOKOD, bnoNev = b.BNONEV })
                    .Select(t => new FogBNORec(t.Id_bno, t.bnokod, t.bnoNev))
                    .ToList();
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("getFogBno", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("getFogBno", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            return null;
        }

        public void SaveFogOEP(decimal id, decimal id_bekorv, decimal id_bekuldo, DateTime? date, FogOEPRec fogOEP, bool iskola, int kezeloorvos)
        {
        }

        /// <summary>
        /// Returns null when the history entry is missing, when its care unit doesn't match (inner
        /// join), or when the query fails. More than one match makes SingleOrDefault throw, and
        /// that is logged here too.
        /// </summary>
        public NyomtatEgysegRec GetNyomtEgyseg(decimal id)
        {
            try
            {
                return (from h in Db.HISTORY
                        join e in Db.EGYSEG on h.FI_EGYSEG equals e.ID_EGYSEG
                        where h.ID_HISTORY == id
                        select new
                        {
                            Id_Egyseg = e.ID_EGYSEG,
                            Nev = e.EGYSEGNEV,
                            Kod = e.BELSOKOD,
                            Jelento = e.JELENTOKOD
                        })
                        .Select(t => new NyomtatEgysegRec(t.Id_Egyseg, t.Nev, t.Kod, t.Jelento))
                        .SingleOrDefault();
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("GetNyomtEgyseg", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetNyomtEgyseg", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            return null;
        }
    }
}
