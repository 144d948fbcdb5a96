/*
 * Reads employer rows from the database for a single archive flag, gives each a count of the
 * FE_TELEPHELY rows that point to it, and sorts them by name. The query is built as an IQueryable
 * over the shared Db context, so the projection, count, filter and sort run only when ToList
 * executes. Database errors are logged through As and turned into an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models.Fesz;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes
{
    public partial class FESZService
    {
        /// <summary>
        /// archiv must not be null, because its Length is read before any other check.
        /// </summary>
        public List<MunkaadoRec> GetMunkaado(string archiv)
        {
            List<MunkaadoRec> adatok;
            // Only a one-character value is queried. An empty string or a longer value returns an
            // empty list without touching the database.
            if (archiv.Length == 1)
            {
                try
                {
                    // For each employer, db counts the FE_TELEPHELY rows whose FI_MUNKAADO equals
                    // its ID_MUNKAADO, so an employer with no such rows gets 0.
                    IQueryable<MunkaadoRec> query = Db.FE_MUNKAADO
                        .Select(m => new MunkaadoRec
                        {
                            ID_MUNKAADO = m.ID_MUNKAADO,
                            MUNKAADO_NEVE = m.MUNKAADO_NEVE,
                            kAPCSOLATTARTO = m.kAPCSOLATTARTO,
                            TELEFON1 = m.TELEFON1,
                            TELEFON2 = m.TELEFON2,
                            EMAIL1 = m.EMAIL1,
                            EMAIL2 = m.EMAIL2,
                            FI_KOD = m.FI_KOD,
                            szerzodes_e = m.szerzodes_e,
                            szerzodes_v = m.szerzodes_v,
                            IRSZ = m.IRSZ,
                            CIM = m.CIM,
                            VAROS = m.VAROS,
                            ADOSZAM = m.ADOSZAM,
                            EMAIL = m.EMAIL,
                            KAP_BEOSZT = m.KAP_BEOSZT,
                            KAP_TEL = m.KAP_TEL,
                            KAP_EMAIL = m.KAP_EMAIL,
                            AGAZAT = m.AGAZAT,
                            fe_azonosito = m.fe_azonosito,
                            FI_AGAZAT = m.FI_AGAZAT,
                            archiv = m.archiv,
                            LEV_NEV = m.LEV_NEV,
                            LEV_CIM = m.LEV_CIM,
                            LEV_EMAIL = m.LEV_EMAIL,
                            VEZETO = m.VEZETO,
                            VEZETO_EMAIL = m.VEZETO_EMAIL,
                            VEZETO_TEL = m.VEZETO_TEL,
                            UGYINT = m.UGYINT,
                            UGYINT_EMAIL = m.UGYINT_EMAIL,
                            UGYINT_TEL = m.UGYINT_TEL,
                            BANK = m.BANK,
                            BANK_SZ = m.BANK_SZ,
                            CEGJEGYZEK = m.CEGJEGYZEK,
                            MEGJ = m.MEGJ,
                            FI_KEZELO = m.FI_KEZELO,
                            MODDATUM = m.MODDATUM,
                            FIZETI = m.FIZETI,
                            BUKRS = m.BUKRS,
                            IDEGENKOD = m.IDEGENKOD,
                            db = Db.FE_TELEPHELY.Count(t => t.FI_MUNKAADO == m.ID_MUNKAADO)
                        });
                    if (!string.IsNullOrEmpty(archiv))
                    {
                        // Keeps only the rows whose archiv equals the argument exactly; for
                        // example, "1" keeps rows stored as "1".
                        query = query.Where(m => m.archiv == archiv);
                    }
                    // The query first executes here, so database failures are raised inside this
                    // try.
                    adatok = query.OrderBy(m => m.MUNKAADO_NEVE).ToList();
                }
                catch (Exception ex)
                {
                    // Logs the InnerException's message when there is one, otherwise the
                    // exception's own, tagged "GetMunkaado"/"select" and the value from
                    // As.GetKezelo().
                    As.LogTableInsert("GetMunkaado", "select", ex.InnerException != null ? ex.InnerException.Message : ex.Message, As.GetKezelo());
                    // Callers cannot tell a failed read from one that found no rows.
                    adatok = new List<MunkaadoRec>();
                }
            }
            else
            {
                return new List<MunkaadoRec>();
            }
            return adatok;
        }
    }
}
