/*
 * Adds and removes FE_KORLATOZAS rows, each linking a type id to a vizsg value, and reads earlier
 * interventions for a set of history ids. Every write goes through Db, is logged with As.DbLog
 * before Db.SaveChanges, and returns a message passed through Cc. Failures are recorded with
 * As.LogTableInsert, using the inner exception's message when there is one. The methods then
 * return an error message or an empty list instead of throwing.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System.Data;
using System.Security.Claims;
namespace Elojegyzes
{
    public partial class FESZService
    {
        /// <summary>
        /// Returns Cc("Siker") after inserting, or "" when a row with the same vizsg and id already
        /// exists, or a Cc error message after logging a failure.
        /// </summary>
        public string SaveKorlatozasok(decimal id, decimal vizsg)
        {
            try
            {
                // Only the key is projected; FirstOrDefault gives null when nothing matches, so a
                // call adds a row only for a pair not yet stored.
                if (Db.FE_KORLATOZAS.Where(k => k.FI_VIZSGALAT == vizsg && k.FI_KORL_TIPUS == id).Select(k => new GetNumberRec(k.ID_KORLATOZAS)).FirstOrDefault() == null)
                {
                    // The new key comes from As.GetIdOszto for this table and key column, not from
                    // the database during the insert.
                    int kod=  As.GetIdOszto("FE_KORLATOZAS", "ID_KORLATOZAS");
                    FE_KORLATOZAS rec = new()
                    {
                        ID_KORLATOZAS= kod,
                        FI_KORL_TIPUS= id,
                        FI_VIZSGALAT = vizsg,
                        JELLEG="I"
                    };
                    Db.FE_KORLATOZAS.Add(rec);
                    // The log call comes before SaveChanges, so it runs whether or not the save
                    // then succeeds.
                    As.DbLog("FE_KORLATOZAS|" + rec.ID_KORLATOZAS.ToString(), "save",JsonConvert.SerializeObject(rec),"SaveKorlatozasok");
                    Db.SaveChanges();
                    return Cc("Siker");
                }

                return "";
            }
            catch (DbUpdateException ex)
            {
                // A DbUpdateException usually wraps the database's own error, so the inner message
                // is preferred when present.
                As.LogTableInsert("SaveKorlatozasok", "select", ex.InnerException != null ? ex.InnerException.Message : ex.Message, As.GetKezelo());
                return Cc("Nem sikerült a mentés.");
            }
            catch (Exception ex)
            {
                As.LogTableInsert("SaveKorlatozasok", "select", ex.InnerException != null ? ex.InnerException.Message : ex.Message, As.GetKezelo());
                return Cc("Nem sikerült a mentés.");
            }
        }

        /// <summary>
        /// Returns Cc("Siker") after deleting the row with this key, "" when no row has it, or a Cc
        /// error message after logging a failure.
        /// </summary>
        public string DelKorlatozasok(decimal id)
        {
            try
            {

                FE_KORLATOZAS? rec = Db.FE_KORLATOZAS.Where(x => x.ID_KORLATOZAS == id).FirstOrDefault();
                if (rec != null)
                {
                    Db.FE_KORLATOZAS.Remove(rec);
                    // As on save, the row is logged before SaveChanges runs.
                    As.DbLog("FE_KORLATOZAS|" + rec.ID_KORLATOZAS.ToString(), "delete", JsonConvert.SerializeObject(rec), "DelKorlatozasok");
                    Db.SaveChanges();
                    return Cc("Siker");
                }
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("DelKorlatozasok", "select", ex.InnerException != null ? ex.InnerException.Message : ex.Message, As.GetKezelo());
                return Cc("Nem sikerült a mentés.");
            }
            catch (Exception ex)
            {
                As.LogTableInsert("DelKorlatozasok", "select", ex.InnerException != null ? ex.InnerException.Message : ex.Message, As.GetKezelo());
                return Cc("Nem sikerült a mentés.");
            }

            return "";
        }
        /// <summary>
        /// Gives one record per AMBBEAV row whose IF_HISTORY is in history, joined to its _BEAV
        /// row, with "N" as the last field. After an error it returns an empty list, the same
        /// result as no matches.
        /// </summary>
        public List<BeavatkRec> GetBeavatkKorabbiakAll(decimal[] history)
        {
            // Duplicate ids collapse in the set, so they do not multiply the results.
            HashSet<decimal> ids = history.ToHashSet();
            try
            {
                var q =
                    from b in Db._BEAV
                    join a in Db.AMBBEAV on b.ID_BEAV equals a.IF_BEAV
                    where a.IF_HISTORY.HasValue && ids.Contains(a.IF_HISTORY.Value)
                    select new BeavatkRec(
                        b.ID_BEAV,
                        a.IF_HISTORY.Value,
                        b.BEAVKOD,
                        a.BEAVMENNY,
                        a.MODDATUM,
                        a.FI_KEZELO,
                        b.BEAVNEV!,
                        b.NEMETPONT,
                        a.ID_AMBBEAV,
                        a.FI_BEAV_JELLEG!,
                        "N"
                    );

                // ToList runs the query inside the try, so database errors reach the catch blocks
                // below.
                return q.ToList();
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("GetBeavatkKorabbiakAll", "select", ex.InnerException != null ? ex.InnerException.Message : ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetBeavatkKorabbiakAll", "select", ex.InnerException != null ? ex.InnerException.Message : ex.Message, As.GetKezelo());
            }
            return new();
        }


    }
}
