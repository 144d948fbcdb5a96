/*
 * Manages per-unit menus stored in EgysegMenuSzerk and hands out table IDs from the ID_OSZTO
 * counter table. GetMainMenuPlus reads a unit's menu and filters it by permission codes.
 * BmenuRowDel and BmenuInsert remove or copy single entries, and SaveEgysegMenuszerk replaces a
 * whole menu for several units. Every method catches its own exceptions, logs the inner or outer
 * message through As.LogTableInsert and returns a sentinel instead of throwing: "-1", an empty
 * list, -1 or a failure message.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using static Elojegyzes.Models.UserModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.Win32;
using Newtonsoft.Json;
using System.Data;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text.RegularExpressions;

namespace Elojegyzes
{
    public partial class UserService
    {
        /// <summary>
        /// Returns the entries of one unit, type and module in Sorrend order, with null text
        /// columns turned into empty strings. An entry with an empty If_param is always kept;
        /// otherwise it is kept only when If_param is one of the kod values from As.GetJogok. For
        /// example, an entry with If_param "X" is dropped unless "X" is in that set.
        /// </summary>
        public List<Models.UserModel.MenuRec> GetMainMenuPlus(int egyseg, string tipus, string modul)
        {
            try
            {
                // The codes go into a HashSet so each entry's check is a single lookup.
                var jogok = As.GetJogok()
                                .Select(j => j.kod)
                                .ToHashSet();

                // The first ToList runs the query, so the permission filter after it runs in
                // memory against the HashSet, not in SQL.
                var menu = db.EgysegMenuSzerk
                    .Where(e => e.Tipus == tipus && e.If_egyseg == egyseg && e.Modul == modul)
                    .OrderBy(m => m.Sorrend)
                    .Select(m => new Models.UserModel.MenuRec(
                       m.If_menu ?? "",
                       m.ParentId ?? "",
                       m.MenuName ?? "",
                       m.MenuType ?? "",
                       m.MenuIcon ?? "",
                       m.Action ?? "",
                       m.Sorrend,
                       m.Tipus ?? "",
                       m.Modul ?? "",
                       egyseg,
                       m.IF_PARAM ?? ""
                   ))
                    .ToList()
                    .Where(m => string.IsNullOrEmpty(m.If_param) || jogok.Contains(m.If_param))
                    .ToList();
                return menu;
            }
            catch (DbUpdateException e)
            {
                // Both catch branches behave the same: the caller gets an empty menu rather than
                // an exception.
                As.LogTableInsert("GetMainMenuPlus", "select", (e.InnerException?.Message ?? e.Message), As.GetKezelo());
                return new List<Models.UserModel.MenuRec>();
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetMainMenuPlus", "select", (e.InnerException?.Message ?? e.Message), As.GetKezelo());
                return new List<Models.UserModel.MenuRec>();
            }
        }


        /// <summary>
        /// Deletes the entry with the given menu id in the given unit and returns "0"; any
        /// exception returns "-1" after logging with the supplied kezelo.
        /// </summary>
        public string BmenuRowDel(int egyseg, string id, decimal kezelo)
        {
            try
            {
                var rec = db.EgysegMenuSzerk.FirstOrDefault(x => x.If_menu == id && x.If_egyseg == egyseg);

                if (rec != null)
                {
                    db.EgysegMenuSzerk.Remove(rec);

                    // The removed row is serialized and passed to As.DbLog before SaveChanges
                    // runs.
                    As.DbLog("EgysegMenuSzerk|" + rec.If_menu.ToString(), "DELETE", JsonConvert.SerializeObject(rec), "BmenuRowDel");

                    db.SaveChanges();

                    return "0";
                }
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("BmenuRowDel", "delete", (e.InnerException == null ? e.Message : e.InnerException.Message), kezelo);
                return "-1";
            }
            catch (Exception e)
            {
                As.LogTableInsert("BmenuRowDel", "delete", (e.InnerException == null ? e.Message : e.InnerException.Message), kezelo);
                return "-1";
            }
            // Reached when no row matched, so a missing row also yields "0" and looks the same as
            // a successful delete.
            return "0";
        }

        /// <summary>
        /// Builds a unit entry from the MenuSzerk template row whose Id equals id. Tipus comes from
        /// the parameter and the other fields from the template; IF_PARAM is not copied. When no
        /// template row matches, reading its fields throws, and the general catch returns "-1".
        /// </summary>
        public string BmenuInsert(int egyseg, string tipus, string id, decimal kezelo)
        {
            try
            {
                var rec = db.MenuSzerk.FirstOrDefault(x => x.Id == id);
                EgysegMenuSzerk em = new EgysegMenuSzerk
                {
                    If_egyseg = egyseg,
                    If_menu = id,
                    Tipus = tipus,
                    ParentId = rec.ParentId,
                    MenuName = rec.MenuName,
                    MenuType = rec.MenuType,
                    MenuIcon = rec.MenuIcon,
                    Action = rec.Action,
                    Sorrend = rec.Sorrend,
                    Modul = rec.Modul
                };
                db.EgysegMenuSzerk.Add(em);
                As.DbLog("EgysegMenuSzerk|" + em.If_menu.ToString(), "INSERT", JsonConvert.SerializeObject(em), "BmenuInsert");
                db.SaveChanges();
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("BmenuInsert", "insert", (e.InnerException == null ? e.Message : e.InnerException.Message), kezelo);
                return "-1";
            }
            catch (Exception e)
            {
                As.LogTableInsert("BmenuInsert", "insert", (e.InnerException == null ? e.Message : e.InnerException.Message), kezelo);
                return "-1";
            }
            return "0";
        }

        /// <summary>
        /// Replaces the menu of each listed unit with the given entries and returns "" on success
        /// or the As.Cc failure message. Each unit gets its own transaction, so a failure on a
        /// later unit leaves earlier units committed. The failing unit's transaction is disposed
        /// without Commit, so EF Core rolls it back.
        /// </summary>
        public string SaveEgysegMenuszerk(List<Models.UserModel.MenuRec> menu, List<decimal> egyseg)
        {
            try
            {
                for (int i = 0; i < egyseg.Count; i++)
                {
                    using (var tran = db.Database.BeginTransaction())
                    {
                        // The deletion scope comes from the first entry only, so menu must be
                        // non-empty; menu[0] on an empty list throws and ends in the failure
                        // message.
                        string modul = menu[0].Modul;
                        // When modul is null or empty, rows whose Modul is null are deleted too;
                        // otherwise only rows with an equal Modul are deleted.
                        db.EgysegMenuSzerk.RemoveRange(db.EgysegMenuSzerk.Where(x => x.If_egyseg == egyseg[i] && x.Tipus == menu[0].Tipus && (x.Modul == modul || (string.IsNullOrEmpty(modul) && x.Modul == null))));
                        foreach (Models.UserModel.MenuRec rec in menu)
                        {
                            var rek = new EgysegMenuSzerk
                            {
                                If_egyseg = egyseg[i],
                                If_menu = rec.Id,
                                Tipus = rec.Tipus,
                                ParentId = rec.ParentId,
                                MenuName = rec.MenuName,
                                MenuType = rec.MenuType,
                                MenuIcon = rec.MenuIcon,
                                Action = rec.Action,
                                Sorrend = rec.Sorrend,
                                Modul = rec.Modul,
                                IF_PARAM = rec.If_param

                            };
                            db.EgysegMenuSzerk.Add(rek);
                        }
                        // Logs the whole menu once per unit, not once per row.
                        As.DbLog("EgysegMenuSzerk|-", "INSERT", JsonConvert.SerializeObject(menu), "SaveEgysegMenuszerk");
                        db.SaveChanges();
                        tran.Commit();
                    }
                }
            }
            catch (DbUpdateException e)
            {
                As.SetPopmessage(e.ToString());
                As.LogTableInsert("SaveEgysegMenuszerk", "insert", (e.InnerException == null ? e.Message : e.InnerException.Message), As.GetKezelo());
                return As.Cc("Nem sikerült a mentés.");
            }
            catch (Exception e)
            {
                As.SetPopmessage(e.ToString());
                As.LogTableInsert("SaveEgysegMenuszerk", "insert", (e.InnerException == null ? e.Message : e.InnerException.Message), As.GetKezelo());
                return As.Cc("Nem sikerült a mentés.");
            }
            return "";
        }

        /// <summary>
        /// Returns the next free ID for Table, or -1 on any failure. It increments the stored
        /// counter, reads it back, then steps upward past IDs that already exist. For example, with
        /// a stored value of 41 the counter becomes 42; if 42 and 43 are taken in HISTORY, it
        /// returns 44.
        /// </summary>
        public int GetIdOszto(string Table, string Column)
        {
            try
            {
                int Id;
                var idrec = db.ID_OSZTO.Single(t => t.TABLA == Table);
                Id = (int)idrec.ID + 1;
                idrec.ID = Id;
                // Continues only when SaveChanges reports exactly one written entry, the updated
                // counter row.
                if (db.SaveChanges() == 1)
                {
                    var rec = db.ID_OSZTO.Where(t => t.TABLA == Table).Select(t => new Id_OsztoRec(t.TABLA, t.ID)).Single();
                    if (rec != null)
                    {
                        Id = (int)rec.Id_value;
                        while (true)
                        {

                            // Table names are compared upper-cased, so "history" also takes this
                            // branch.
                            if (Table.ToUpper() == "HISTORY")
                            {
                                try
                                {
                                    // Single throws when no row has this Id, and the catch treats
                                    // that as "free" and returns it; it also throws when several
                                    // rows match.
                                    db.HISTORY.Where(t => t.ID_HISTORY == Id).Select(t => new IdRec(Convert.ToInt32(t.ID_HISTORY))).Single();
                                    Id++;
                                    continue;
                                }
                                catch (Exception)
                                {
                                    return Id;
                                }
                            }
                            if (Table.ToUpper() == "FOG_SZURES")
                            {
                                try
                                {
                                    db.FOG_SZURES.Where(t => t.ID_FOG_SZURES == Id).Select(t => new IdRec(Convert.ToInt32(t.ID_FOG_SZURES))).Single();
                                    Id++;
                                    continue;
                                }
                                catch (Exception)
                                {
                                    return Id;
                                }
                            }

                            // Other tables go through raw SQL, so both names must be word
                            // characters or dots. A null Column becomes "" and fails the match,
                            // returning -1.
                            if (!Regex.IsMatch(Table, @"^[\w.]+$") || !Regex.IsMatch(Column ?? "", @"^[\w.]+$"))
                                return -1;

                            string sql = "select " + Column + " as ertek from " + Table + " where " + Column + " = " + Id.ToString().Replace(",", ".");
                            // Stops at the first Id that the query finds no row for, as long as
                            // As.AltMessage is empty.
                            if (As.GetSqlOne<Models.GetNumberRec>(sql) == null && (As.AltMessage == null || As.AltMessage == ""))
                                break;
                            Id++;
                        }
                        return Id;
                    }
                }
                // Reached when the counter update did not write exactly one row.
                return -1;
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetIdOszto", "select/update", (e.InnerException?.Message ?? e.Message), As.GetKezelo());
                return -1;
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetIdOszto", "select/update", (e.InnerException?.Message ?? e.Message), As.GetKezelo());
                return -1;
            }
        }
    }
}
