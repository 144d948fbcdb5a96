/*
 * Reads and rewrites the link rows that attach property ids to a KEZELOSZOBA id (KEZELOSZOBA_PROP)
 * or to a FI_KEZELO value (ORVOS_PROP). SzobaKapcsTulajd pairs every KEZELOSZOBA_TULAJDONSAGOK row
 * with the links for one id, so each property comes back with a flag saying whether it is linked.
 * Each save method marks all existing links for the id as deleted, commits, then adds one row per
 * id in a comma-separated list and commits again. Errors are logged through As.LogTableInsert and
 * reported through As message properties rather than rethrown.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using static Elojegyzes.Models.SzotarModel;
using LinqToDB;
using LinqToDB.EntityFrameworkCore;
using LinqToDB.SqlQuery;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json.Linq;
using System.Linq.Expressions;

namespace Elojegyzes
{
    public partial class SzotarService
    {
        public List<KezeloszobaKapcsTuladRec> SzobaKapcsTulajd(int id)
        {           
            try
            {
                // GroupJoin, then SelectMany with DefaultIfEmpty, forms a left outer join, so
                // unlinked properties appear with Jel false and 0 as the fourth value. For
                // properties 1, 2 and 3 where only 2 is linked, the result is (false,1,0),
                // (true,2,2) and (false,3,0). A property linked twice appears twice. The first
                // ToList runs the query, so the record constructor runs in memory.
                return Db.KEZELOSZOBA_TULAJDONSAGOK.
                   GroupJoin(Db.KEZELOSZOBA_PROP.Where(kk => kk.FI_KEZELOSZOBA == id).
                             Select(kk => new { p = kk.FI_TULAJD }),
                             k => k.ID_TULAJD,
                             k => k.p,
                             (k, k_join) => new { k, k_join }).
                   SelectMany(h => h.k_join.DefaultIfEmpty(),
                             (h, k_) => new
                             {
                                 Jel = k_.p == null ? false : true,
                                 Megnev = h.k.MEGNEV,
                                 id_tuljadon = h.k.ID_TULAJD,
                                 id_szoba = k_.p == null ? 0 : k_.p
                             }).ToList().Select(r => new KezeloszobaKapcsTuladRec(r.Jel, r.Megnev, r.id_tuljadon, r.id_szoba)).ToList();
            }
            catch (DbUpdateException err)
            {
                As.LogTableInsert(nameof(SzobaKapcsTulajd), "select", err.InnerException?.Message ?? err.Message, As.GetKezelo());
            }
            catch (Exception err)
            {
                As.LogTableInsert(nameof(SzobaKapcsTulajd), "select", err.InnerException?.Message ?? err.Message, As.GetKezelo());
            }
            // Reached only when the query threw, so a failure looks like an empty list to the
            // caller.
            return new List<KezeloszobaKapcsTuladRec>();
        }
 
        public void DeleteIdKszoba(int id)
        {
            try
            {
                // Remove on a stub carrying only the key marks that row deleted in the context's
                // tracker. Nothing reaches the database until SaveChanges.
                Db.KEZELOSZOBA_PROP.Remove(new KEZELOSZOBA_PROP { ID_PROP = id });
            }
            catch (DbUpdateException err)
            {
                As.LogTableInsert(nameof(DeleteIdKszoba), "select", err.InnerException?.Message ?? err.Message, As.GetKezelo());
                As.AltMessage = As.Cc("Nem sikerült a mentés.");
            }
            catch (Exception err)
            {
                As.LogTableInsert(nameof(DeleteIdKszoba), "select", err.InnerException?.Message ?? err.Message, As.GetKezelo());
                As.AltMessage = As.Cc("Nem sikerült a mentés.");
            }
        }

        public void KszobaKapcsTulajdSave(int id, string kulcs)
        {
            // ToArray finishes the query before any Remove changes the tracker.
            var szolgarr = Db.KEZELOSZOBA_PROP.Where(szolg => szolg.FI_KEZELOSZOBA == id).
                Select(szolg => szolg.ID_PROP).ToArray();
            foreach (var t in szolgarr)
                DeleteIdKszoba(t);

            try
            {
                // Commits only the deletions. A failure is logged, and the method still goes on to
                // add the new rows.
                Db.SaveChanges();
            }
            catch (Exception err)
            {
                As.LogTableInsert(nameof(KszobaKapcsTulajdSave), "select", err.InnerException?.Message ?? err.Message, As.GetKezelo());
                As.AltMessage = As.Cc("Hiba a tulajgonságok mentésekor!");
            }

            // A null kulcs leaves the room with no links. An empty string splits to a single empty
            // entry, so no rows are added, yet the success popup is still set.
            if (kulcs != null)
            {
                // For "3,,7", the entries are "3", "" and "7", which add rows for 3 and 7. A
                // non-numeric entry makes int.Parse throw outside any try, and the exception
                // reaches the caller.
                string[] v = kulcs.Split(new string[] { "," }, StringSplitOptions.None);
                for (int i = 0; i < v.Count(); i++)
                {
                    kulcs = v[i];

                    if (kulcs != "")
                    {
                        KEZELOSZOBA_PROP k = new KEZELOSZOBA_PROP();
                        k.FI_KEZELOSZOBA = id;
                        k.FI_TULAJD = int.Parse(kulcs);
                        Db.KEZELOSZOBA_PROP.Add(k);
                    }
                }
                try
                {
                    // All added rows are committed in one SaveChanges call, after the deletions
                    // were already committed separately.
                    Db.SaveChanges();
                    As.PopupMessage = As.Cc("Sikeres mentés!");
                }
                catch (Exception err)
                {
                    As.LogTableInsert(nameof(KszobaKapcsTulajdSave), "select", err.InnerException?.Message ?? err.Message, As.GetKezelo());
                    As.AltMessage = As.Cc("Nem sikerült a mentés.");
                }
            }


        }

        public void DeleteIdOrv(int id)
        {
            try
            {
                Db.ORVOS_PROP.Remove(new ORVOS_PROP { ID_PROP = id });
            }
            catch (DbUpdateException err)
            {
                As.LogTableInsert(nameof(DeleteIdOrv), "select", err.InnerException?.Message ?? err.Message, As.GetKezelo());
                As.AltMessage = As.Cc("Nem sikerült a törlés.");
            }
            catch (Exception err)
            {
                As.LogTableInsert(nameof(DeleteIdOrv), "select", err.InnerException?.Message ?? err.Message, As.GetKezelo());
                As.AltMessage = As.Cc("Nem sikerült a törlés.");
            }
        }

        public void OrvosKapcsTulajdSave(decimal id, string kulcs)
        {
            // Same delete-then-insert sequence as KszobaKapcsTulajdSave, keyed on the decimal
            // FI_KEZELO.
            var szolgarr = Db.ORVOS_PROP.Where(szolg => szolg.FI_KEZELO == id).
            Select(szolg => szolg.ID_PROP).ToArray();
            foreach (var t in szolgarr)
                DeleteIdOrv(t);
            try
            {
                Db.SaveChanges();
            }
            catch (Exception)
            {
                // Unlike the room version, this failure sets the message without logging.
                As.AltMessage = As.Cc("Hiba a tulajgonságok mentésekor!");
            }

            if (kulcs != null)
            {
                // Each non-empty entry adds one row, so a repeated id adds repeated rows.
                string[] v = kulcs.Split(new string[] { "," }, StringSplitOptions.None);
                for (int i = 0; i < v.Count(); i++)
                {
                    kulcs = v[i];
                    if (kulcs != "")
                    {
                        ORVOS_PROP k = new ORVOS_PROP();
                        k.FI_KEZELO = id;
                        k.FI_ORVOS_TULAJDONSAGOK = int.Parse(kulcs);
                        Db.ORVOS_PROP.Add(k);
                    }
                }
                try
                {
                    // Commits the new ORVOS_PROP rows. Only a successful commit sets the success
                    // popup.
                    Db.SaveChanges();
                    As.PopupMessage = As.Cc("Sikeres mentés!");
                }
                catch (Exception err)
                {
                    As.LogTableInsert(nameof(OrvosKapcsTulajdSave), "select", err.InnerException?.Message ?? err.Message, As.GetKezelo());
                    As.AltMessage = As.Cc("Nem sikerült a mentés.");
                }
            }
        }
    }
	
}
