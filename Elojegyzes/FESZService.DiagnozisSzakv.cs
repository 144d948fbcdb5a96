using Elojegyzes.Models;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elojegyzes
{
    public partial class FESZService
    {
        /// <summary>
        /// The BNO codes a specialist opinion for a prescription can start from (the prescription
        /// pages mark the drug's PUPHAX BNO codes found here as the patient's own): the diagnoses of
        /// the visit, then the codes of the patient's active specialist opinions (SZAKVELEMENY), one
        /// row per code. kezelo is the staff member the errors are logged under; an error gives an
        /// empty list.
        /// </summary>
        public List<DiagnozisKorabbiRec> GetDiagnozisSzakv(decimal esemeny, decimal beteg, decimal kezelo)
        {
            try
            {
                var diagnozisok = (from d in Db.DIAGNOZIS
                                   join b in Db._BNO on d.DIAGKOD equals b.ID_BNO
                                   join t in Db._DIAGTIP on d.FI_DIAGTIP equals t.ID_DIAGTIP into tj
                                   from t in tj.DefaultIfEmpty()
                                   where d.FI_HISTORY == esemeny
                                   orderby d.DIAGDATUM
                                   select new DiagnozisKorabbiRec(d.FI_DIAGTIP, (decimal?)d.DIAGKOD, b.BNONEV, b.BNOKOD, t.DIAGTIPNEV))
                                  .AsNoTracking().ToList();

                var szakvelemenyek = (from s in Db.SZAKVELEMENY
                                      join b in Db._BNO on s.FI_BNO equals b.ID_BNO
                                      where s.FI_BETEG == beteg && s.AKTIV == "I"
                                      orderby s.DATUM_TOL descending
                                      select new DiagnozisKorabbiRec("", (decimal?)s.FI_BNO, b.BNONEV, b.BNOKOD, "Szakvélemény"))
                                     .AsNoTracking().ToList();

                return diagnozisok.Concat(szakvelemenyek)
                    .Where(r => !string.IsNullOrWhiteSpace(r.Bnokod))
                    .GroupBy(r => r.Bnokod.Trim())
                    .Select(g => g.First())
                    .ToList();
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetDiagnozisSzakv", "select", e.InnerException?.Message ?? e.Message, kezelo);
                return new List<DiagnozisKorabbiRec>();
            }
        }
    }
}
