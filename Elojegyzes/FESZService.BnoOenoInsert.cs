/*
 * Provides searches over the _BEAV and _BNO tables and inserts into DIAGNOZIS and AMBBEAV through
 * the shared context Db. Searches project rows into OENOSearchRec or BNOSearchRec lists. On any
 * exception they pass the message to As.LogTableInsert and return an empty list, so callers never
 * receive an exception from a search. Save methods return an empty string on success; on a
 * rejected input or a failed save they return the result of Cc applied to a message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using static Elojegyzes.FESZService;

namespace Elojegyzes
{
    public partial class FESZService
    {
        /// <summary>
        /// Chooses one query by which filters are non-empty, and every query keeps only rows whose
        /// BEAVERV is "I" and sorts by name. With both filters empty it returns an empty list
        /// without touching the database. For example, beavkod "12" with an empty beavnev matches
        /// codes containing "12" anywhere.
        /// </summary>
        public List<OENOSearchRec> GetOenoSearch(string beavkod, string beavnev)
        {
            try
            {
                if (string.IsNullOrEmpty(beavkod) && string.IsNullOrEmpty(beavnev))
                {
                    return new List<OENOSearchRec>();
                }
                else if (string.IsNullOrEmpty(beavkod) && !string.IsNullOrEmpty(beavnev))
                {
                    return Db._BEAV.Where(b => b.BEAVERV == "I" && b.BEAVNEV.Contains(beavnev)).OrderBy(b => b.BEAVNEV)
                        .Select(b => new { b.ID_BEAV, b.BEAVKOD, b.BEAVNEV })
                        .Select(t => new OENOSearchRec(t.ID_BEAV, t.BEAVKOD, t.BEAVNEV)).ToList();
                }
                else if (!string.IsNullOrEmpty(beavkod) && string.IsNullOrEmpty(beavnev))
                {
                    return Db._BEAV.Where(b => b.BEAVERV == "I" && b.BEAVKOD.Contains(beavkod)).OrderBy(b => b.BEAVNEV)
                        .Select(b => new { b.ID_BEAV, b.BEAVKOD, b.BEAVNEV })
                        .Select(t => new OENOSearchRec(t.ID_BEAV, t.BEAVKOD, t.BEAVNEV)).ToList();
                }
                else if (!string.IsNullOrEmpty(beavkod) && !string.IsNullOrEmpty(beavnev))
                {
                    // When both filters are given, the code must start with beavkod instead of
                    // merely containing it. So "12" matches "1203" but not "3120".
                    return Db._BEAV.Where(b => b.BEAVERV == "I" && b.BEAVKOD.StartsWith(beavkod) && b.BEAVNEV.Contains(beavnev)).OrderBy(b => b.BEAVNEV)
                        .Select(b => new { b.ID_BEAV, b.BEAVKOD, b.BEAVNEV })
                        .Select(t => new OENOSearchRec(t.ID_BEAV, t.BEAVKOD, t.BEAVNEV)).ToList();
                }
                return null;
            }
            catch (DbUpdateException ex)
            {
                // The inner exception's message is preferred when there is one. Execution then
                // falls through to the empty-list return.
                As.LogTableInsert("GetOenoSearch", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetOenoSearch", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            // A failed query is indistinguishable to the caller from a search with no matches.
            return new List<OENOSearchRec>();
        }

        /// <summary>
        /// Lists the direct children of one tree node, meaning the rows whose FI_BNOFA equals
        /// parent and whose BNOERV is "I", sorted by name. Walking deeper levels takes repeated
        /// calls with each child's ID_BNO.
        /// </summary>
        public List<BNOSearchRec> GetBnoTree(int parent)
        {
            try
            {
                return Db._BNO.Where(b => b.FI_BNOFA == parent && b.BNOERV == "I").OrderBy(b => b.BNONEV)
                    .Select(b => new { b.ID_BNO, b.BNOKOD, b.BNONEV })
                    .Select(t => new BNOSearchRec(t.ID_BNO, t.BNOKOD, t.BNONEV)).ToList();
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("GetBnoTree", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetBnoTree", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            return new List<BNOSearchRec>();
        }

        public string SaveBnoInsert(decimal hist, decimal idbno, decimal kezelo)
        {
            // A null result means no _BNO row has this id. BNONEV is kept so it can be copied into
            // LATIN below.
            var ldiag = Db._BNO.Where(b => b.ID_BNO == idbno).Select(b => new GetStringRec(b.BNONEV)).FirstOrDefault();
            if (ldiag != null)
            {
                // Blocks a duplicate by looking for a diagnosis under the same history whose
                // DIAGKOD already holds this BNO id.
                var dexist = Db.DIAGNOZIS.Where(d => d.FI_HISTORY == hist && d.DIAGKOD == idbno).Select(d => new GetNumberRec(d.ID_DIAGNOZIS)).FirstOrDefault();
                if (dexist == null)
                {
                    // DIAGKOD stores the BNO row's id rather than its BNOKOD text. The diagnosis
                    // type is always "3".
                    var data = new DIAGNOZIS() { ID_DIAGNOZIS = 0, FI_HISTORY = hist, FI_DIAGTIP = "3", DIAGKOD = idbno, DIAGDATUM = DateTime.Now, FI_KEZELO = kezelo, MODDATUM = DateTime.Now, LATIN = ldiag.Ertek };
                    Db.DIAGNOZIS.Add(data);
                    try
                    {
                        // As.DbLog is called before SaveChanges, so the serialized record carries
                        // the ID_DIAGNOZIS value set above (0), not a value produced by saving.
                        As.DbLog("DIAGNOZIS|" + data.ID_DIAGNOZIS, "save", Newtonsoft.Json.JsonConvert.SerializeObject(data), "SaveBnoInsert");
                        Db.SaveChanges();
                        return "";
                    }
                    catch (DbUpdateException ex)
                    {
                        As.LogTableInsert("SaveBnoInsert", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                        return Cc("Hiba a mentés során!");
                    }
                    catch (Exception ex)
                    {
                        As.LogTableInsert("SaveBnoInsert", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                        return Cc("Hiba a mentés során!");
                    }
                }
                else
                {
                    return Cc("Már korábban beillesztette a BNO-t!");
                }
            }
            else
            {
                return Cc("Hibás a kiválasztott BNO. Nem lehet beazonosítani!");
            }
        }

        /// <summary>
        /// Unlike SaveBnoInsert, this performs no existence or duplicate check, so calling it twice
        /// adds two AMBBEAV rows. BEAVMENNY is always 1.
        /// </summary>
        public string SaveOenoInsert(decimal hist, decimal idbno, decimal kezelo, string beav_jelleg, decimal egyseg)
        {
            var data = new AMBBEAV()
            {
                IF_HISTORY = hist,
                IF_BEAV = idbno,
                FI_KEZELO = kezelo,
                MODDATUM = DateTime.Now,
                BEAVMENNY = 1,
                FI_BEAV_JELLEG = beav_jelleg
            };
            Db.AMBBEAV.Add(data);
            try
            {
                // As above, logging happens before SaveChanges, so ID_AMBBEAV is still its unsaved
                // value in the log text.
                As.DbLog("AMBBEAV|" + data.ID_AMBBEAV, "save", Newtonsoft.Json.JsonConvert.SerializeObject(data), "SaveOenoInsert");
                Db.SaveChanges();
                return "";
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("SaveOenoInsert", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return Cc("Hiba a mentés során!");
            }
            catch (Exception ex)
            {
                As.LogTableInsert("SaveOenoInsert", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return Cc("Hiba a mentés során!");
            }
        }
    }
}
