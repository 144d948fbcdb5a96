/*
 * Reads occupational-health data for the FESZ screens and printouts: a worker record found by one
 * of several kinds of key, the exposures of a worker, plant or job, the procedures of a visit, and
 * a category caption taken from Cc. Munkas, GetExpozicio and GetBeavSzoveg each catch every
 * exception and pass the message to As.LogTableInsert, then return an empty record or list instead
 * of throwing. A caller therefore never sees the error and cannot tell a failed query from a key
 * with no data. Munkas and GetExpozicio log with the value of As.GetKezelo(), while GetBeavSzoveg
 * logs with the kezelo the caller passes in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elojegyzes.Bll;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Elojegyzes.Models.Fesz;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes
{
    public partial class FESZService
    {
        /// <summary>
        /// The worker record (FE_MUNKAVALLALO). tipus tells what id is: "D" the worker id, "H" a
        /// visit id (the visit's patient), "B" and "C" a patient id. With no matching worker an
        /// empty record (ID_MUNKAVALLALO 0) comes back.
        /// </summary>
        public FeszMunkavallaloRec Munkas(int id, string tipus)
        {
            try
            {
                // The int key is widened to decimal once, so every branch compares it with the
                // decimal key columns; the conversion is exact for any int.
                decimal kulcs = id;
                IQueryable<FE_MUNKAVALLALO> q;
                // The test is exact and case-sensitive: "d", "h" or null do not match here and end
                // in the patient-id branch.
                if (tipus == "D")
                {
                    q = Db.FE_MUNKAVALLALO.Where(m => m.ID_MUNKAVALLALO == kulcs);
                }
                else if (tipus == "H")
                {
                    // Goes from the visit to its workers through the patient id; the cast gives
                    // both join keys the same nullable type. An unknown visit id, or a patient
                    // with no worker row, gives no rows and ends in the empty record.
                    q = from h in Db.HISTORY
                        join m in Db.FE_MUNKAVALLALO on (decimal?)h.FI_BETEG equals m.FI_BETEG
                        where h.ID_HISTORY == kulcs
                        select m;
                }
                else
                {
                    // Every other tipus value treats id as a patient id, not only "B" and "C" but
                    // also null and unknown codes.
                    q = Db.FE_MUNKAVALLALO.Where(m => m.FI_BETEG == kulcs);
                }
                // One patient can have several worker rows, and the one with the highest id wins:
                // rows 12 and 30 for the same patient give 30. AsNoTracking is used because the
                // entity is only copied, never saved.
                var t = q.AsNoTracking().OrderByDescending(m => m.ID_MUNKAVALLALO).FirstOrDefault();
                if (t != null)
                {
                    // The copy is field by field, so a column added to FE_MUNKAVALLALO reaches
                    // callers only after it is also added here.
                    return new FeszMunkavallaloRec
                    {
                        ID_MUNKAVALLALO = t.ID_MUNKAVALLALO,
                        TAJ = t.TAJ,
                        NEV = t.NEV,
                        SZULHELY = t.SZULHELY,
                        ANYJANEVE = t.ANYJANEVE,
                        SZULNEV = t.SZULNEV,
                        NEME = t.NEME,
                        TELEFON1 = t.TELEFON1,
                        TELEFON2 = t.TELEFON2,
                        EMAIL1 = t.EMAIL1,
                        EMAIL2 = t.EMAIL2,
                        ALVAROS = t.ALVAROS,
                        ALCIM = t.ALCIM,
                        IDVAROS = t.IDVAROS,
                        IDCIM = t.IDCIM,
                        ANAMNEZIS_APA = t.ANAMNEZIS_APA,
                        ANAMNEZIS_ANYA = t.ANAMNEZIS_ANYA,
                        ANAMNEZIS_TESTVER = t.ANAMNEZIS_TESTVER,
                        JOGOSITVANY = t.JOGOSITVANY,
                        KATOMAI_SZOLG = t.KATOMAI_SZOLG,
                        FI_IRSZ_ALL = t.FI_IRSZ_ALL,
                        FI_IRSZ_ID = t.FI_IRSZ_ID,
                        FI_BETEG = t.FI_BETEG,
                        OORSZI_SZAZ = t.OORSZI_SZAZ,
                        REHAB = t.REHAB,
                        KILEPES = t.KILEPES,
                        BELEPES = t.BELEPES,
                        SZULDAT = t.SZULDAT,
                        OORSZI_DATUM = t.OORSZI_DATUM,
                        ANTI_HB = t.ANTI_HB,
                        ANAMNEZIS_APA_HALOTT = t.ANAMNEZIS_APA_HALOTT,
                        ANAMNEZIS_ANYA_HALOTT = t.ANAMNEZIS_ANYA_HALOTT,
                        ANAMNEZIS_TESTVER_HALOTT = t.ANAMNEZIS_TESTVER_HALOTT,
                        torzsszam = t.torzsszam,
                        anamn_megj = t.anamn_megj,
                        FI_CSALALL = t.FI_CSALALL,
                        PALYAZOSZAM = t.PALYAZOSZAM,
                        ANAMNEZIS_CSALAD = t.ANAMNEZIS_CSALAD,
                        ANAMNEZIS_CSALAD_HALOTT = t.ANAMNEZIS_CSALAD_HALOTT,
                        AZ_KOD = t.AZ_KOD,
                        IGAZOLVANY = t.IGAZOLVANY,
                        FI_IGAZOLVANY_TIPUS = t.FI_IGAZOLVANY_TIPUS,
                        FI_ORSZAG = t.FI_ORSZAG,
                        FI_TAJTIP = t.FI_TAJTIP
                    };
                }
            }
            catch (Exception e)
            {
                // Logs the inner exception's message when there is one, else the outer one, then
                // falls through to the empty record below.
                As.LogTableInsert("Munkas", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            // Both a missing worker and a failed query end here.
            return new FeszMunkavallaloRec();
        }

        /// <summary>
        /// The caption of a history category in the user's language.
        /// </summary>
        public string GetJelleg(string jelleg)
        {
            // No lookup or error handling of its own; the argument is passed to Cc unchanged and
            // its result is returned as is.
            return Cc(jelleg);
        }

        /// <summary>
        /// The exposures recorded for a worker (mit 0), a plant (mit 1) or a job (mit 2), with the
        /// names of their type and category, ordered by category and type.
        /// </summary>
        public List<ExpozicoClass> GetExpozicio(decimal ertek, decimal mit)
        {
            try
            {
                // Starts from all exposures and narrows them by exactly one owner column below.
                var q = Db.FE_EXPOZICIO.AsQueryable();
                // Only 1 and 2 are tested: mit 0 and any other value, such as 5, select by worker.
                if (mit == 1)
                {
                    q = q.Where(e => e.FI_UZEM == ertek);
                }
                else if (mit == 2)
                {
                    q = q.Where(e => e.FI_MUNKAKOR == ertek);
                }
                else
                {
                    q = q.Where(e => e.FI_MUNKAVALLALO == ertek);
                }
                // Both joins are inner joins, so an exposure whose type, or whose type's category,
                // has no row is left out of the list. Categories sort by SSZ then name, and the
                // types inside each category sort the same way.
                return (from e in q
                        join t in Db.FE_EXPOZICIO_TIPUS on e.FI_EXP_TIPUS equals t.ID_EXP_TIPUS
                        join k in Db.FE_EXPOZICIO_KATEGORIA on t.FI_EXP_KAT equals k.ID_EXP_KAT
                        orderby k.SSZ, k.NEV, t.SSZ, t.NEV
                        select new ExpozicoClass(e.ID_EXPOZICIO, e.FI_EXP_TIPUS, (decimal?)t.FI_EXP_KAT, k.NEV, t.NEV, t.KOD, e.IDOSZAK_E, e.IDOSZAK_V))
                       .ToList();
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetExpozicio", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            // Reached only after an exception, because the try block always returns.
            return new List<ExpozicoClass>();
        }

        /// <summary>
        /// The procedures of a visit with code, name, quantity and the name of their kind, for the
        /// {beavkod} placeholder of printed documents.
        /// </summary>
        public List<BeavSzoveg> GetBeavSzoveg(decimal history, decimal kezelo)
        {
            try
            {
                // The inner join to _BEAV drops procedures with no master row. The left join to
                // BEAV_JELLEG keeps procedures whose kind is null or unknown and gives them ""
                // instead of a kind name.
                return (from a in Db.AMBBEAV
                        join b in Db._BEAV on a.IF_BEAV equals b.ID_BEAV
                        from j in Db.BEAV_JELLEG.Where(j => j.KOD == a.FI_BEAV_JELLEG).DefaultIfEmpty()
                        where a.IF_HISTORY == history
                        orderby a.ID_AMBBEAV
                        select new BeavSzoveg(b.BEAVKOD, b.BEAVNEV, (decimal?)a.BEAVMENNY, j != null ? j.MEGNEV : ""))
                       .ToList();
            }
            catch (Exception exp)
            {
                // Unlike the other methods here, this one logs with the kezelo argument rather
                // than As.GetKezelo().
                As.LogTableInsert("GetBeavSzoveg", "select", exp.InnerException == null ? exp.Message : exp.InnerException.Message, kezelo);
                // Returns an empty list straight from the catch block.
                return [];
            }
        }
    }
}
