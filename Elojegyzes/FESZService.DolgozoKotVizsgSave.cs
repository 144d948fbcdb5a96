/*
 * Loads, saves and deletes rows of FE_KOT_VIZSGALATOK through the shared Db context, logging every
 * failure with As.LogTableInsert and returning a fallback instead of throwing. DolgozoKotVizsg
 * lists one employee's rows that have no ELVEGZ_DATUM yet. DolgozoKotVozsgSave updates or inserts
 * each submitted item in turn, calling SaveChanges per item. DolgozoKotVozsgDel removes one row by
 * its key. The save and delete methods signal success with an empty string and failure with the
 * Cc-wrapped message.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models.Beteg;
using LinqToDB;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;

namespace Elojegyzes
{
    public partial class FESZService
    {
        public List<DolgozoKotVizsgSave> DolgozoKotVizsg(int dolgozo)
        {
            try
            {
                // The into/DefaultIfEmpty pair makes this a left join, so a row whose FI_KOD has
                // no match in FE_V_JELLEG_TIP is still returned, with VizsgNev set to an empty
                // string.
                return (from kot in Db.FE_KOT_VIZSGALATOK
                        where kot.FI_MUNKAVALLALO == dolgozo && kot.ELVEGZ_DATUM == null
                        join tip in Db.FE_V_JELLEG_TIP on kot.FI_KOD equals tip.KOD into tipJoin
                        from tip in tipJoin.DefaultIfEmpty()
                        select new DolgozoKotVizsgSave
                        {
                            ID_KOT_VIZSG = kot.ID_KOT_VIZSG,
                            FI_KOD = kot.FI_KOD,
                            FI_MUNKAVALLALO = kot.FI_MUNKAVALLALO,
                            FI_VIZSGALAT = kot.FI_VIZSGALAT,
                            FI_KEZELO = kot.FI_KEZELO,
                            ELVEGZ_DATUM = kot.ELVEGZ_DATUM,
                            KOV_DATUM = kot.KOV_DATUM,
                            MODDATUM = kot.MODDATUM,
                            VizsgNev = tip != null ? tip.NEV : ""
                        }).ToList();
            }
            catch (DbUpdateException inner)
            {
                // The inner exception's message is preferred because provider errors usually
                // arrive wrapped, and the outer message is the fallback when there is none.
                As.LogTableInsert("DolgozoKotVizsg", "select", inner.InnerException?.Message ?? inner.Message, As.GetKezelo());
            }
            catch (Exception exception)
            {
                As.LogTableInsert("DolgozoKotVizsg", "select", exception.InnerException?.Message ?? exception.Message, As.GetKezelo());
            }
            // Reached only after an exception, since the try block returns directly, so a failed
            // query looks the same to the caller as an employee with no open rows.
            return new List<DolgozoKotVizsgSave>();
        }

        public string DolgozoKotVozsgSave(KotVizsgJson save, decimal kezelo)
        {
            foreach (var item in save.result)
            {
                int id = item.ID_KOT_VIZSG;
                var VizsgKod = item.FI_KOD;
                DateTime kov = item.KOV_DATUM;
                var dolgozo = item.Id_dolgozo;

                // A positive key means an existing row to update, while zero or a negative key
                // means a new row to insert.
                if (id > 0)
                {
                    try
                    {
                        var update = Db.FE_KOT_VIZSGALATOK.FirstOrDefault(x => x.ID_KOT_VIZSG == id);
                        // When no row has this key, the item is skipped without an insert or an
                        // error.
                        if (update != null)
                        {
                            update.FI_KOD = VizsgKod;
                            // Only FI_KOD and KOV_DATUM change on update, while FI_KEZELO and
                            // MODDATUM keep their stored values.
                            update.KOV_DATUM = kov;
                            // The entity snapshot is logged before SaveChanges is called.
                            As.DbLog("FE_KOT_VIZSGALATOK|" + id, "save", JsonConvert.SerializeObject(update), "DolgozoKotVozsgSave-update");
                            Db.SaveChanges();
                        }
                    }
                    catch (DbUpdateException inner)
                    {
                        As.LogTableInsert("DolgozoKotVozsgSave", "save", inner.InnerException?.Message ?? inner.Message, As.GetKezelo());
                        // Returning here stops the loop: items before this one are already
                        // committed by their own SaveChanges, and later items are never attempted.
                        return Cc("Nem sikerült a mentés.");
                    }
                    catch (Exception exception)
                    {
                        As.LogTableInsert("DolgozoKotVozsgSave", "save", exception.InnerException?.Message ?? exception.Message, As.GetKezelo());
                        return Cc("Nem sikerült a mentés.");
                    }
                }
                else
                {
                    try
                    {
                        var add = new FE_KOT_VIZSGALATOK
                        {
                            FI_KOD = VizsgKod,
                            FI_MUNKAVALLALO = dolgozo,
                            FI_KEZELO = kezelo,
                            KOV_DATUM = kov,
                            MODDATUM = DateTime.Now
                        };
                        Db.FE_KOT_VIZSGALATOK.Add(add);
                        As.DbLog("FE_KOT_VIZSGALATOK|" + add.ID_KOT_VIZSG, "save", JsonConvert.SerializeObject(add), "DolgozoKotVozsgSave-insert");
                        Db.SaveChanges();
                    }
                    catch (DbUpdateException inner)
                    {
                        As.LogTableInsert("DolgozoKotVozsgSave", "save", inner.InnerException?.Message ?? inner.Message, As.GetKezelo());
                        return Cc("Nem sikerült a mentés.");
                    }
                    catch (Exception exception)
                    {
                        As.LogTableInsert("DolgozoKotVozsgSave", "save", exception.InnerException?.Message ?? exception.Message, As.GetKezelo());
                        return Cc("Nem sikerült a mentés.");
                    }
                }
            }
            // An empty string means every item was handled, and it is also returned when
            // save.result holds no items.
            return "";
        }

        public string DolgozoKotVozsgDel(KotVizsgSaveRecord KotVizsgDel)
        {
            try
            {
                var delete = Db.FE_KOT_VIZSGALATOK.FirstOrDefault(x => x.ID_KOT_VIZSG == KotVizsgDel.ID_KOT_VIZSG);
                if (delete != null)
                {
                    Db.FE_KOT_VIZSGALATOK.Remove(delete);
                    As.DbLog("FE_KOT_VIZSGALATOK|" + delete.ID_KOT_VIZSG, "delete", JsonConvert.SerializeObject(delete), "DolgozoKotVozsgDel");
                    Db.SaveChanges();
                    // An empty string is returned both here and when no row matches the key, so
                    // the caller cannot tell a deletion from a missing row.
                    return "";
                }
            }
            catch (DbUpdateException inner)
            {
                // The "save" action label is also used for delete failures, so these log entries
                // are told apart only by the method name.
                As.LogTableInsert("DolgozoKotVozsgDel", "save", inner.InnerException?.Message ?? inner.Message, As.GetKezelo());
                return Cc("Nem sikerült a mentés.");
            }
            catch (Exception exception)
            {
                As.LogTableInsert("DolgozoKotVozsgDel", "save", exception.InnerException?.Message ?? exception.Message, As.GetKezelo());
                return Cc("Nem sikerült a mentés.");
            }
            return "";
        }
    }
}
