/*
 * Reads lookup lists from the Db context and saves two kinds of records: a schedule row that links
 * a worker to a job role, and a characteristic row for a patient. The reads are job roles for a
 * set of plant ids, characteristic groups and their items, and the valid main examination types.
 * Both save methods follow the same steps: load the existing entity or start a new one, copy the
 * field values onto it, add it to the context only when it is new, log it as JSON through
 * As.DbLog, then call SaveChanges. Failures inside the try blocks go to As.LogTableInsert, using
 * the inner exception message when there is one, and the caller gets an empty list or a Cc-wrapped
 * failure text.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Elojegyzes.Models.Beteg;
using Elojegyzes.Models.Fesz;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elojegyzes
{
    public partial class FESZService
    {
        //FESZ
        public List<FeszMunkakorRecRec> GetFeszMunkakorokTobb(string uzem)
        {
            // A null or empty input returns null, while a failed query returns an empty list, so
            // callers must handle both results.
            if (uzem == null || uzem == "")
            {
                return null;
            }
            // Removes quotes and a leading marker before splitting, so "'titleuzem,'3','7'"
            // becomes "3,7" and then {"3","7"}. A piece that is not a number, such as the empty
            // piece left by a trailing comma, makes decimal.Parse throw before the try, so that
            // exception reaches the caller.
            string[] uzemek = uzem.Replace("'", "").Replace("titleuzem,", "").Split(",");
            // The set drops duplicate ids, so "3,3" matches plant 3 once.
            HashSet<decimal> munkakorok = new HashSet<decimal>();
            foreach (string id in uzemek)
            {
                munkakorok.Add(decimal.Parse(id));
            }
            var ids = munkakorok.ToHashSet();

            try
            {
                // The query is materialized into an anonymous type first, and the records are
                // built in memory after ToList. Every row starts with Jel set to false.
                return Db.FE_MUNKAKOR
                  .Where(m => ids.Contains(m.FI_UZEM!.Value))
                  .Select(m => new
                  {
                      m.ID_MUNKAKOR,
                      m.NEV,
                      m.FI_UZEM,
                      Jel = false
                  })
                  .ToList()
                  .Select(s => new FeszMunkakorRecRec(s.ID_MUNKAKOR, s.NEV, s.FI_UZEM, s.Jel))
                  .ToList();
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetFeszMunkakorokTobb", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return new List<FeszMunkakorRecRec>();
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetFeszMunkakorokTobb", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return new List<FeszMunkakorRecRec>();
            }
        }

        /// <summary>
        /// The id parameter is a job role id. An existing row is found by the pair of job role and
        /// worker, not by the schedule id, and if none exists a new row is made. Either way the
        /// period, plant and archive values are overwritten.
        /// </summary>
        public string BeosztasSave(decimal id, string archiv, DateTime kez, DateTime? vege, decimal dolgozoId, decimal uzemId)
        {
            FE_BEOSZTAS BEOSZTASbeosztas = new FE_BEOSZTAS();
            var map = Db.FE_BEOSZTAS
                    .Where(b => b.FI_MUNKAKOR == id && b.FI_MUNKAVALLALO == dolgozoId)
                    .Select(b => new Models.GetNumberRec(b.ID_BEOSZTAS))
                    .FirstOrDefault();
            decimal vadmi = 0;
            if (map != null)
            {
                // The Find happens outside the try, so any exception it raises reaches the caller.
                BEOSZTASbeosztas = Db.FE_BEOSZTAS.Find(map.Ertek!.Value);
            }
            else
            {
                // A new id is drawn only on the insert path. On the update path vadmi stays 0, and
                // that 0 is what later marks the row as existing.
                vadmi = (decimal)As.GetIdOszto("FE_BEOSZTAS", "ID_BEOSZTAS");
            }
            // A freshly constructed entity has ID_BEOSZTAS of 0 and takes the new id. A loaded
            // entity keeps its own id.
            BEOSZTASbeosztas.ID_BEOSZTAS = BEOSZTASbeosztas.ID_BEOSZTAS == 0 ? vadmi : BEOSZTASbeosztas.ID_BEOSZTAS;
            BEOSZTASbeosztas.FI_MUNKAKOR = id;
            BEOSZTASbeosztas.FI_UZEM = uzemId;
            BEOSZTASbeosztas.FI_MUNKAVALLALO = dolgozoId;
            BEOSZTASbeosztas.idoszak_e = kez;
            BEOSZTASbeosztas.idoszak_v = vege;
            BEOSZTASbeosztas.ARCHIV = archiv;
            // Only a new entity is added. A found entity is already tracked by the context, so
            // SaveChanges writes its changed fields without an Add.
            if (vadmi > 0)
            {
                Db.FE_BEOSZTAS.Add(BEOSZTASbeosztas);

            }
            try
            {
                // The log entry is written before SaveChanges, so a save that then fails still
                // leaves a log record.
                As.DbLog("FE_BEOSZTAS|", "save", JsonConvert.SerializeObject(BEOSZTASbeosztas), nameof(BeosztasSave));
                Db.SaveChanges();
                return Cc("Siker");
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("BeosztasSave", "save", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return Cc("Nem sikerült a beosztás mentése!");
            }
            catch (Exception e)
            {
                As.LogTableInsert("BeosztasSave", "save", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return Cc("Nem sikerült a beosztás mentése!");
            }
        }

        /// <summary>
        /// Returns every characteristic group without a filter.
        /// </summary>
        public List<JelcsopRec> GetJelcsopLista()
        {

            try
            {
                return Db._JELCSOP
                  .Select(j => new JelcsopRec
                  {
                      ID_JELCSOP = j.ID_JELCSOP,
                      JELCSOPNEV = j.JELCSOPNEV,
                  })
                  .ToList();
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetJelcsopLista", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return new List<JelcsopRec>();
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetJelcsopLista", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return new List<JelcsopRec>();
            }
        }

        /// <summary>
        /// Returns the items of group id. An unknown id gives an empty list.
        /// </summary>
        public List<JellemzoRec> GetJellemzoLista(int id)
        {
            try
            {
                return Db._JELLEMZO
                  .Where(j => j.FI_JELCSOP == id)
                  .Select(j => new JellemzoRec
                  {
                      ID_JELLEMZO = j.ID_JELLEMZO,
                      FI_JELCSOP = j.FI_JELCSOP,
                      JELLEMZONEV = j.JELLEMZONEV,

                  })
                  .ToList();
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetJellemzoLista", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return new List<JellemzoRec>();
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetJellemzoLista", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return new List<JellemzoRec>();
            }
        }


        /// <summary>
        /// The patient is resolved through the worker's FI_BETEG. A missing worker row returns the
        /// message ending in 2. A worker whose FI_BETEG is null or not positive falls to the else
        /// branch, because a null compared with &gt; 0 is false.
        /// </summary>
        public string BetegjellSave(BetegjellSaveRec betegjell,decimal id_kezelo, int id_egyseg)
        {
            BETEGJELL BETEGJELLbetegjell = new BETEGJELL();
            var map = Db.FE_MUNKAVALLALO
                    .Where(m => m.ID_MUNKAVALLALO == betegjell.ID_DOLGOZO)
                    .Select(m => new Models.GetNumberRec(m.FI_BETEG))
                    .FirstOrDefault();
            if (map == null)
            {
                return Cc("Hiányzik egy fontos adat! 2");
            }
            if (map.Ertek > 0)
            {
                decimal vadmi = 0;
                // A positive ID_BETEGJELL means edit: the row is loaded with Find and its fields
                // are overwritten. Zero or a negative value means a new record.
                vadmi = (decimal)betegjell.ID_BETEGJELL;
                if (vadmi > 0)
                {
                    BETEGJELLbetegjell = Db.BETEGJELL.Find(vadmi);
                }
                else
                {
                    vadmi = 0;
                }
                    // For a new record the id stays 0, and for an edited one it is the passed id.
                    BETEGJELLbetegjell.ID_BETEGJELL = BETEGJELLbetegjell.ID_BETEGJELL == 0 ? vadmi : (decimal)betegjell.ID_BETEGJELL;
                    BETEGJELLbetegjell.IF_BETEG = map.Ertek.Value;
                    // A null IF_JELLEMZO makes .Value throw here, outside the try, so the
                    // exception reaches the caller.
                    BETEGJELLbetegjell.IF_JELLEMZO = betegjell.IF_JELLEMZO.Value;
                    BETEGJELLbetegjell.JELLEMDATUM = betegjell.JELLEMDATUM;
                    BETEGJELLbetegjell.JELLEMMEGJ = betegjell.JELLEMMEGJ;
                // The handling user id fills both FI_KEZELO and FI_KEZELO_BIZ, and MODDATUM takes
                // the server's local time.
                BETEGJELLbetegjell.FI_KEZELO = id_kezelo;
                BETEGJELLbetegjell.FI_EGYSEG_BIZ = id_egyseg;
                BETEGJELLbetegjell.FI_KEZELO_BIZ = id_kezelo;
                BETEGJELLbetegjell.BIZALMAS = betegjell.BIZALMAS;
                BETEGJELLbetegjell.MODDATUM = DateTime.Now;
                BETEGJELLbetegjell.AKTIV = betegjell.AKTIV;
                BETEGJELLbetegjell.KORABBI_HASZN = betegjell.KORABBI_HASZN;
                BETEGJELLbetegjell.MIOTA_ABBA = betegjell.MIOTA_ABBA;
                // Only new records are added. An edited one is already tracked after Find.
                if (vadmi == 0)
                {
                    Db.BETEGJELL.Add(BETEGJELLbetegjell);
                }
                try
                {
                    // The log key holds vadmi, so new records are logged as "BETEGJELL|0".
                    As.DbLog("BETEGJELL|" + vadmi.ToString(), "save", JsonConvert.SerializeObject(BETEGJELLbetegjell), nameof(BetegjellSave));
                    Db.SaveChanges();
                    return Cc("Siker");
                }
                catch (DbUpdateException e)
                {
                    As.LogTableInsert("BetegjellSave", "save", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                    return Cc("Nem sikerült a beosztás mentése!");
                }
                catch (Exception e)
                {
                    As.LogTableInsert("BetegjellSave", "save", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                    return Cc("Nem sikerült a beosztás mentése!");
                }
            }
            else
            {
                return Cc("Hiányzik egy fontos adat!");
            }
        }

        /// <summary>
        /// Keeps only rows whose tipus is "1" and ERVENYES is "I", and every row starts with jel
        /// set to false.
        /// </summary>
        public List<FoVizsgalatok> GetFoVizsgalatok()
        {
            try
            {
                return Db.FE_V_JELLEG_TIP
                    .Where(x => x.tipus == "1" && x.ERVENYES == "I")
                  .Select(x => new FoVizsgalatok
                  {
                      KOD  = x.KOD,
                      NEV  = x.NEV,
                      ERVENYES  = x.ERVENYES,
                      Tipus  = x.tipus,
                      Idegen_Kod = x.IDEGEN_KOD,
                      Seged = x.seged ,
                      jel = false

                  })
                  .ToList();
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetFoVizsgalatok", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return new List<FoVizsgalatok>();
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetFoVizsgalatok", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return new List<FoVizsgalatok>();
            }
        }

    }
}
