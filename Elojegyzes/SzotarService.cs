/*
 * Reads and edits four lookup tables, ORVOS_TULAJDONSAGOK, EGYSEG_TULAJDONSAGOK,
 * KEZELOSZOBA_TULAJDONSAGOK and KEZELOSZOBA, each mapped to a record of ID, MEGNEV and ARCHIV.
 * Each table gets the same four operations: a list that can be limited to rows whose ARCHIV is
 * "N", a single-row fetch by ID, an insert-or-update chosen by whether the id is 0, and a delete
 * by ID. All of them share the one Db context, so an update relies on its change tracking: an
 * entity returned by Find and then edited is written by the next SaveChanges. Exceptions raised
 * inside the try blocks are handed to As.LogTableInsert, and the method then returns an empty
 * list, null or nothing. Two async methods pass a kod string straight to helpers on Db.Tarolo.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using static Elojegyzes.Data.Tarolo;
using static Elojegyzes.Models.SzotarModel;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Elojegyzes
{
    public partial class SzotarService
    {
        /// <summary>
        /// The three dependencies are stored exactly as given, with no null checks, and every data
        /// method here works through the same Db instance.
        /// </summary>
        public SzotarService(
            EloDbContext Db,
            UserService uService, AdminService a)
        {
            this.Db = Db;
            this.uService = uService;
            As = a;
        }

        private readonly UserService uService;


        private readonly AdminService As;

        /// <summary>
        /// Public, so callers can reach the same context the service writes through; changes they
        /// track on it are also saved by this class's SaveChanges calls.
        /// </summary>
        public EloDbContext Db { get; }

        /// <summary>
        /// Awaits and returns the Db.Tarolo helper's result unchanged; no exception handling here,
        /// so its failures reach the caller.
        /// </summary>
        public async Task<IReadOnlyCollection<GetBekuldoRec>> GetBekuldoAsync(string kod)
           => await Db.Tarolo.GetBekuldoAsync(kod);

        public async Task<IReadOnlyCollection<GetBekorvRec>> GetBekorvAsync(string kod)
           => await Db.Tarolo.GetBekorvAsync(kod);

        /// <summary>
        /// With tipus true only rows whose ARCHIV equals "N" are returned; with false every row is.
        /// Example: rows with ARCHIV "N" and "I" give one record for true and two for false.
        /// </summary>
        public List<OrvosTulajdonsagokRec> GetOrvosTulajdonsagok(bool tipus)
        {
            try
            {
                if (tipus)
                {
                    // ToList runs the query here inside the try, so database errors are caught
                    // below; returning the query unmaterialised would let them surface later at
                    // the caller.
                    return Db.ORVOS_TULAJDONSAGOK
                  
                      .Where(t => t.ARCHIV == "N")
                      .Select(t => new OrvosTulajdonsagokRec(t.ID_ORVOS_TULAJDONSAGOK, t.MEGNEV, t.ARCHIV)).ToList();
                }
                else
                {
                    return Db.ORVOS_TULAJDONSAGOK
                       
                          .Select(t => new OrvosTulajdonsagokRec(t.ID_ORVOS_TULAJDONSAGOK, t.MEGNEV, t.ARCHIV)).ToList();
                }
            }
            catch (DbUpdateException e)
            {
                // The inner exception's message is logged when present, because EF wraps the
                // provider's error there. The DbUpdateException clause has to come before the
                // general Exception clause, which would otherwise already catch it.
                As.LogTableInsert("GetOrvosTulajdonsagok", "select", e.InnerException == null ? e.Message : e.InnerException.Message, As.GetKezelo());
            }
            catch (Exception f)
            {
                As.LogTableInsert("GetOrvosTulajdonsagok", "select", f.InnerException == null ? f.Message : f.InnerException.Message, As.GetKezelo());
            }
            // Reached only after a caught exception, so an empty list can mean either an empty
            // table or a failed query.
            return new List<OrvosTulajdonsagokRec>();
        }

        /// <summary>
        /// Only reads. SingleOrDefault gives null when no row matches and throws when more than one
        /// does; that throw is caught, so null also stands for an error.
        /// </summary>
        public OrvosTulajdonsagokRec SetOrvosTulajdonsagok(int id)
        {
            try
            {
                return Db.ORVOS_TULAJDONSAGOK
                  
                      .Where(t => t.ID_ORVOS_TULAJDONSAGOK == id)
                      .Select(t => new OrvosTulajdonsagokRec(t.ID_ORVOS_TULAJDONSAGOK, t.MEGNEV, t.ARCHIV))
                      .SingleOrDefault();
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("SetOrvosTulajdonsagok", "select", e.InnerException == null ? e.Message : e.InnerException.Message, As.GetKezelo());
            }
            catch (Exception f)
            {
                As.LogTableInsert("SetOrvosTulajdonsagok", "select", f.InnerException == null ? f.Message : f.InnerException.Message, As.GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// An id of 0 creates a new row; any other id edits the existing row with that key. megnev
        /// and archiv are written as given, without checks.
        /// </summary>
        public void OrvosTulajdonsagokInsertOrUpd(int id, string megnev, string archiv)
        {
            
            var t = new ORVOS_TULAJDONSAGOK();
            if (id != 0)
            {
                // Find looks in the context's tracked entities before querying, and gives null
                // when no row has that key.
                t = Db.ORVOS_TULAJDONSAGOK.Find(id);
            }
        
            t.MEGNEV = megnev;
            t.ARCHIV = archiv;
            // Only a new entity needs Add; an entity returned by Find is already tracked, so
            // SaveChanges turns the assignments above into an UPDATE of the changed columns.
            if (id == 0)
            {
                Db.ORVOS_TULAJDONSAGOK.Add(t);
            }
            try
            {
                Db.SaveChanges();
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("OrvosTulajdonsagokInsertOrUpd", "select", e.InnerException == null ? e.Message : e.InnerException.Message, As.GetKezelo());
            }
            catch (Exception f)
            {
                As.LogTableInsert("OrvosTulajdonsagokInsertOrUpd", "select", f.InnerException == null ? f.Message : f.InnerException.Message, As.GetKezelo());
            }
        }

        /// <summary>
        /// A missing id is not an error: nothing is removed and nothing is logged. Remove only
        /// marks the entity; the DELETE is issued by SaveChanges.
        /// </summary>
        public void OrvosTulajdonsagokTorles(int id, decimal kezelo)
        {
            try
            {
                var t = Db.ORVOS_TULAJDONSAGOK.Find(id);
                if (t != null)
                {
                    Db.ORVOS_TULAJDONSAGOK.Remove(t);
                    Db.SaveChanges();
                }
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("OrvosTulajdonsagokTorles", "select", e.InnerException == null ? e.Message : e.InnerException.Message, As.GetKezelo());
            }
            catch (Exception f)
            {
                As.LogTableInsert("OrvosTulajdonsagokTorles", "select", f.InnerException == null ? f.Message : f.InnerException.Message, As.GetKezelo());
            }
        }

        /// <summary>
        /// Same pattern as GetOrvosTulajdonsagok over EGYSEG_TULAJDONSAGOK: tipus true keeps only
        /// ARCHIV "N", false returns all rows, and an error gives an empty list.
        /// </summary>
        public List<EgysegTulajdonsagokRec> GetEgysegTulajdonsagok(bool tipus)
        {
            try
            {
                if (tipus)
                {
                    return Db.EGYSEG_TULAJDONSAGOK
                      
                      .Where(t => t.ARCHIV == "N")
                      .Select(t => new EgysegTulajdonsagokRec(t.ID_EGYSEG_TULAJDONSAGOK, t.MEGNEV, t.ARCHIV)).ToList();
                }
                else
                {
                    return Db.EGYSEG_TULAJDONSAGOK
                       
                          .Select(t => new EgysegTulajdonsagokRec(t.ID_EGYSEG_TULAJDONSAGOK, t.MEGNEV, t.ARCHIV)).ToList();
                }
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetEgysegTulajdonsagok", "select", e.InnerException == null ? e.Message : e.InnerException.Message, As.GetKezelo());
            }
            catch (Exception f)
            {
                As.LogTableInsert("GetEgysegTulajdonsagok", "select", f.InnerException == null ? f.Message : f.InnerException.Message, As.GetKezelo());
            }
            return new List<EgysegTulajdonsagokRec>();
        }

        /// <summary>
        /// Returns the one row whose ID_EGYSEG_TULAJDONSAGOK equals id, or null when none matches
        /// or the query fails.
        /// </summary>
        public EgysegTulajdonsagokRec SetEgysegTulajdonsagok(int id)
        {
            try
            {
                return Db.EGYSEG_TULAJDONSAGOK
                   
                      .Where(t => t.ID_EGYSEG_TULAJDONSAGOK == id)
                      .Select(t => new EgysegTulajdonsagokRec(t.ID_EGYSEG_TULAJDONSAGOK, t.MEGNEV, t.ARCHIV))
                      .SingleOrDefault();
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("SetEgysegTulajdonsagok", "select", e.InnerException == null ? e.Message : e.InnerException.Message, As.GetKezelo());
            }
            catch (Exception f)
            {
                As.LogTableInsert("SetEgysegTulajdonsagok", "select", f.InnerException == null ? f.Message : f.InnerException.Message, As.GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// Works like OrvosTulajdonsagokInsertOrUpd: id 0 adds a new EGYSEG_TULAJDONSAGOK, anything
        /// else edits the entity Find returns, and one SaveChanges persists either case.
        /// </summary>
        public void EgysegTulajdonsagokInsertOrUpd(int id, string megnev, string archiv)
        {
           
            var t = new EGYSEG_TULAJDONSAGOK();
            if (id != 0)
            {
                t = Db.EGYSEG_TULAJDONSAGOK.Find(id);
            }
          
            t.MEGNEV = megnev;
            t.ARCHIV = archiv;
            if (id == 0)
            {
                Db.EGYSEG_TULAJDONSAGOK.Add(t);
            }
            try
            {
                Db.SaveChanges();
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("EgysegTulajdonsagokInsertOrUpd", "select", e.InnerException == null ? e.Message : e.InnerException.Message, As.GetKezelo());
            }
            catch (Exception f)
            {
                As.LogTableInsert("EgysegTulajdonsagokInsertOrUpd", "select", f.InnerException == null ? f.Message : f.InnerException.Message, As.GetKezelo());
            }
        }

        /// <summary>
        /// Unlike OrvosTulajdonsagokTorles, failures here are logged with the caller's kezelo value
        /// instead of As.GetKezelo().
        /// </summary>
        public void EgysegTulajdonsagokTorles(int id, decimal kezelo)
        {
            try
            {
                var t = Db.EGYSEG_TULAJDONSAGOK.Find(id);
                if (t != null)
                {
                    Db.EGYSEG_TULAJDONSAGOK.Remove(t);
                    Db.SaveChanges();
                }
            }
            catch (DbUpdateException e)
            {
                // Remove and SaveChanges sit in the same try, so a failed delete leaves the entity
                // marked Deleted in the shared context; a later SaveChanges on Db would try it
                // again.
                As.LogTableInsert("EgysegTulajdonsagokTorles", "delete", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
            }
            catch (Exception f)
            {
                As.LogTableInsert("EgysegTulajdonsagokTorles", "delete", f.InnerException == null ? f.Message : f.InnerException.Message, kezelo);
            }
        }

        /// <summary>
        /// This table's key column is ID_TULAJD, not a name built from the table name as in the
        /// other tables; the filter by tipus works as in the other list methods.
        /// </summary>
        public List<KezeloszobaTulajdonsagokRec> GetKezeloszobaTulajdonsagok(bool tipus)
        {
            try
            {
                if (tipus)
                {
                    return Db.KEZELOSZOBA_TULAJDONSAGOK
                      
                      .Where(t => t.ARCHIV == "N")
                      .Select(t => new KezeloszobaTulajdonsagokRec(t.ID_TULAJD, t.MEGNEV, t.ARCHIV)).ToList();
                }
                else
                {
                    return Db.KEZELOSZOBA_TULAJDONSAGOK
                       
                          .Select(t => new KezeloszobaTulajdonsagokRec(t.ID_TULAJD, t.MEGNEV, t.ARCHIV)).ToList();
                }
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetKezeloszobaTulajdonsagok", "delete", e.InnerException == null ? e.Message : e.InnerException.Message, As.GetKezelo());
            }
            catch (Exception f)
            {
                As.LogTableInsert("GetKezeloszobaTulajdonsagok", "delete", f.InnerException == null ? f.Message : f.InnerException.Message, As.GetKezelo());
            }
            return new List<KezeloszobaTulajdonsagokRec>();
        }

        /// <summary>
        /// Filters on ID_TULAJD; null means no match or a caught error, and errors are logged under
        /// the name GetKezeloszobaTulajdonsagok.
        /// </summary>
        public KezeloszobaTulajdonsagokRec SetKezeloszobaTulajdonsagok(int id)
        {
            try
            {
                return Db.KEZELOSZOBA_TULAJDONSAGOK
                   
                      .Where(t => t.ID_TULAJD == id)
                      .Select(t => new KezeloszobaTulajdonsagokRec(t.ID_TULAJD, t.MEGNEV, t.ARCHIV))
                      .SingleOrDefault();
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetKezeloszobaTulajdonsagok", "delete", e.InnerException == null ? e.Message : e.InnerException.Message, As.GetKezelo());
            }
            catch (Exception f)
            {
                As.LogTableInsert("GetKezeloszobaTulajdonsagok", "delete", f.InnerException == null ? f.Message : f.InnerException.Message, As.GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// Same insert-or-update flow as the other tables; Find here also uses ID_TULAJD, the
        /// entity's key.
        /// </summary>
        public void KezeloszobaTulajdonsagokInsertOrUpd(int id, string megnev, string archiv)
        {
         
            var t = new KEZELOSZOBA_TULAJDONSAGOK();
            if (id != 0)
            {
                t = Db.KEZELOSZOBA_TULAJDONSAGOK.Find(id);
            }
         
            t.MEGNEV = megnev;
            t.ARCHIV = archiv;
            if (id == 0)
            {
                Db.KEZELOSZOBA_TULAJDONSAGOK.Add(t);
            }
            try
            {
                Db.SaveChanges();
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("KezeloszobaTulajdonsagokInsertOrUpd", "delete", e.InnerException == null ? e.Message : e.InnerException.Message, As.GetKezelo());
            }
            catch (Exception f)
            {
                As.LogTableInsert("KezeloszobaTulajdonsagokInsertOrUpd", "delete", f.InnerException == null ? f.Message : f.InnerException.Message, As.GetKezelo());
            }
        }

        /// <summary>
        /// Deletes by ID_TULAJD if the row exists, and logs failures with the caller's kezelo.
        /// </summary>
        public void KezeloszobaTulajdonsagokTorles(int id, decimal kezelo)
        {
            try
            {
                var t = Db.KEZELOSZOBA_TULAJDONSAGOK.Find(id);
                if (t != null)
                {
                    Db.KEZELOSZOBA_TULAJDONSAGOK.Remove(t);
                    Db.SaveChanges();
                }
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("KezeloszobaTulajdonsagokTorles", "delete", e.InnerException == null ? e.Message : e.InnerException.Message, kezelo);
            }
            catch (Exception f)
            {
                As.LogTableInsert("KezeloszobaTulajdonsagokTorles", "delete", f.InnerException == null ? f.Message : f.InnerException.Message, kezelo);
            }
        }

        /// <summary>
        /// Lists KEZELOSZOBA rows, limited to ARCHIV "N" when tipus is true; on error an empty list
        /// is returned after logging.
        /// </summary>
        public List<KezeloszobaRec> GetKezeloszoba(bool tipus)
        {
            try
            {
                if (tipus)
                {
                    return Db.KEZELOSZOBA
                    
                     .Where(t => t.ARCHIV == "N")
                     .Select(t => new KezeloszobaRec(t.ID_KEZELOSZOBA, t.MEGNEV, t.ARCHIV)).ToList();
                }
                else
                {
                    return Db.KEZELOSZOBA
                       
                         .Select(t => new KezeloszobaRec(t.ID_KEZELOSZOBA, t.MEGNEV, t.ARCHIV)).ToList();
                }
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetKezeloszoba", "select", e.InnerException == null ? e.Message : e.InnerException.Message, As.GetKezelo());
            }
            catch (Exception f)
            {
                As.LogTableInsert("GetKezeloszoba", "select", f.InnerException == null ? f.Message : f.InnerException.Message, As.GetKezelo());
            }
            return new List<KezeloszobaRec>();
        }

        /// <summary>
        /// Returns the single KEZELOSZOBA row with that ID_KEZELOSZOBA, or null if it is absent or
        /// the query throws.
        /// </summary>
        public KezeloszobaRec SetKezeloszoba(int id)
        {
            try
            {
                return Db.KEZELOSZOBA
                   
                     .Where(t => t.ID_KEZELOSZOBA == id)
                     .Select(t => new KezeloszobaRec(t.ID_KEZELOSZOBA, t.MEGNEV, t.ARCHIV))
                     .SingleOrDefault();
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("SetKezeloszoba", "select", e.InnerException == null ? e.Message : e.InnerException.Message, As.GetKezelo());
            }
            catch (Exception f)
            {
                As.LogTableInsert("SetKezeloszoba", "select", f.InnerException == null ? f.Message : f.InnerException.Message, As.GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// The only insert-or-update here that reports its outcome: it sets As.PopupMessage on
        /// success and As.AltMessage on failure.
        /// </summary>
        public void KezeloszobaInsertOrUpd(int id, string megnev, string archiv)
        {
           
            var t = new KEZELOSZOBA();
            if (id != 0)
            {
                t = Db.KEZELOSZOBA.Find(id);
            }
          
            t.MEGNEV = megnev;
            t.ARCHIV = archiv;
            if (id == 0)
            {
                Db.KEZELOSZOBA.Add(t);
            }
            try
            {
                Db.SaveChanges();
                // The early return is what keeps the failure message below from being set after a
                // successful save.
                As.PopupMessage = As.Cc("Sikeres mentés !");
                return;
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("KezeloszobaInsertOrUpd", "select", e.InnerException == null ? e.Message : e.InnerException.Message, As.GetKezelo());
            }
            catch (Exception f)
            {
                As.LogTableInsert("KezeloszobaInsertOrUpd", "select", f.InnerException == null ? f.Message : f.InnerException.Message, As.GetKezelo());
            }
            // Reached only after one of the catch blocks has logged the error, so this message
            // always follows a logged failure.
            As.AltMessage = As.Cc("Nem sikerült a mentés.");
        }

        /// <summary>
        /// Has a single catch for Exception, which also covers DbUpdateException; the logged text
        /// is still the inner message when one exists.
        /// </summary>
        public void KezeloszobaTorles(int id, decimal kezelo)
        {
            try
            {
                var t = Db.KEZELOSZOBA.Find(id);
                if (t != null)
                {
                    Db.KEZELOSZOBA.Remove(t);
                    Db.SaveChanges();
                }
            }
            catch (Exception f)
            {
                As.LogTableInsert("KezeloszobaTorles", "delete", f.InnerException == null ? f.Message : f.InnerException.Message, kezelo);
            }
        }
    }
}
