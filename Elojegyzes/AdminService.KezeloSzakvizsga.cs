/*
 * Reads and replaces the KEZELO_SZAK links between one kezelo and its szakvizsga ids, and lists
 * every _SZAKVIZSGA row as dropdown items. KezeloSzakvizsgai returns the current links with each
 * name looked up. KezeloSzakvSave swaps the whole set for a new list inside one transaction.
 * Database errors are logged with LogTableInsert and reported as a null list or a Cc message
 * instead of being thrown.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System.Data;

namespace Elojegyzes
{
    public partial class AdminService
    {
        public List<KezeloKarbSzakvRec> KezeloSzakvizsgai(decimal Id_Kezelo)
        {
            try
            {
                // Only existing KEZELO_SZAK rows of this kezelo are returned; the name comes from
                // a correlated subquery and is null when no _SZAKVIZSGA row has that id.
                return db.KEZELO_SZAK
               .Where(k => k.FI_KEZELO == Id_Kezelo)
               .Select(k => new
               {
                   FI_SZAKVIZSGA = k.FI_SZAKVIZSGA,
                   SZAKVIZSGA = db._SZAKVIZSGA.Where(s => s.ID_SZAKVIZSGA == k.FI_SZAKVIZSGA).Select(s => s.SZAKVIZSGA).FirstOrDefault(),
                   FI_KEZELO = Id_Kezelo,
                   HasSzakv = db.KEZELO_SZAK.Where(sk => sk.FI_KEZELO == Id_Kezelo && sk.FI_SZAKVIZSGA == k.FI_SZAKVIZSGA).Select(sk => sk.FI_SZAKVIZSGA).Count() > 0
               })
               .Select(s => new KezeloKarbSzakvRec(s.FI_SZAKVIZSGA, s.SZAKVIZSGA, s.HasSzakv))
               .ToList();
            }
            catch (DbUpdateException e)
            {

                LogTableInsert("KezeloSzakvizsgai", "select", e.InnerException?.Message ?? e.Message, GetKezelo());
            }
            catch (Exception e)
            {
                LogTableInsert("KezeloSzakvizsgai", "select", e.InnerException?.Message ?? e.Message, GetKezelo());
            }
            // Reached only after a logged failure, so a null result means an error, unlike an
            // empty list for a kezelo with no links.
            return null;

        }

        public string KezeloSzakvSave(string[] idsToSave, decimal Id_Kezelo)
        {

            // The removal is only tracked here. It is written by the SaveChanges calls below and
            // committed with the rest of the set when the transaction commits.
            using var tx = db.Database.BeginTransaction();
            // Every existing link of this kezelo is dropped first, so the saved set equals
            // idsToSave; with an empty array the loop is skipped and the final SaveChanges leaves
            // the kezelo with no links.
            db.KEZELO_SZAK.RemoveRange(db.KEZELO_SZAK
                .Where(k => k.FI_KEZELO == Id_Kezelo).ToList());

            foreach (var item in idsToSave)
            {
                KEZELO_SZAK szav = new KEZELO_SZAK();
                szav.FI_KEZELO = Id_Kezelo;
                szav.FI_SZAKVIZSGA = item;
                db.KEZELO_SZAK.Add(szav);
                try
                {
                    // Logged once per item, each time with the whole array, so three ids give
                    // three identical log entries.
                    DbLog($"KEZELO_SZAK|{Id_Kezelo}", "SAVE", JsonConvert.SerializeObject(idsToSave), "KezeloSzakvSave");
                    // Rows saved on earlier passes are rolled back if a later item fails, since
                    // the transaction is then not committed.
                    db.SaveChanges();
                }
                catch (DbUpdateException e)
                {
                    // Rollback undoes both the removal and rows saved on earlier passes, leaving
                    // the previous set in place.
                    tx.Rollback();
                    LogTableInsert("KezeloSzakvSave", "save", e.InnerException?.Message ?? e.Message, GetKezelo());
                    return Cc("Nem sikerült a mentés.");
                }
                catch (Exception e)
                {
                    tx.Rollback();
                    LogTableInsert("KezeloSzakvSave", "save", e.InnerException?.Message ?? e.Message, GetKezelo());
                    return Cc("Nem sikerült a mentés.");
                }
            }
            try
            {
                // Writes anything still pending, which is the removal alone when idsToSave is
                // empty, before Commit makes it lasting.
                db.SaveChanges();
                tx.Commit();
            }
            catch (Exception e)
            {
                tx.Rollback();
                LogTableInsert("KezeloSzakvSave", "save", e.InnerException?.Message ?? e.Message, GetKezelo());
                return Cc("Nem sikerült a mentés.");
            }
            // An empty string means success; each failure path returns the Cc-wrapped message
            // instead.
            return "";
        }

        public List<SelectListItem> DD_Szakvizsgak()
        {
            List<SelectListItem> ddSzakv = new List<SelectListItem>();
            // Ordered by ID_SZAKVIZSGA, so the items come out in id order; the false flag is not
            // used by the items built below.
            List<SzakvizsgaRec> szakvizsgak = db._SZAKVIZSGA
                .OrderBy(s => s.ID_SZAKVIZSGA)
                .Select(s => new SzakvizsgaRec(s.ID_SZAKVIZSGA, s.SZAKVIZSGA, false))
                .ToList();

            for (int i = 0; i < szakvizsgak.Count; i++)
            {
                // Value holds the id, the same kind of value KezeloSzakvSave stores as
                // FI_SZAKVIZSGA, and Text the name.
                ddSzakv.Add(new SelectListItem()
                {
                    Value = szakvizsgak[i].ID_SZAKVIZSGA,
                    Text = szakvizsgak[i].SZAKVIZSGA
                });
            }

            return ddSzakv;
        }
    }
}
