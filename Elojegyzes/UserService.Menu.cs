/*
 * Loads a unit's menu entries from the EgysegMenuSzerk set, ordered by Sorrend, either by type and
 * module or by parent id under the "fesz" type. Rows become MenuRec values with nulls turned into
 * empty strings. Each overload then keeps only the entries whose ShouldBeDisplayedWith accepts the
 * set of kod values from As.GetJogok. On any exception it logs the message and returns an empty
 * list.
 */
using Elojegyzes.Data.Entities;
using static Elojegyzes.Models.UserModel;
using Microsoft.EntityFrameworkCore;
using System.Security.Claims;

namespace Elojegyzes
{

    /// <summary>
    /// User service
    /// </summary>
    public partial class UserService
    {
        /// <summary>
        /// Get dynamic menus from database
        /// </summary>
        /// <param name="tipus"></param>
        /// <param name="egyseg"></param>
        /// <param name="modul"></param>
        /// <returns></returns>
        public async Task<List<MenuRec>> GetMenu(string tipus, int egyseg, string modul)
        {
            try
            {
                // The kod values go into a set once, so each menu entry is checked against the
                // same collection.
                HashSet<string> ids = As.GetJogok().Select(j => j.kod).ToHashSet();

                // An empty or null modul matches rows whose Modul is null or "", and a non-empty
                // modul matches only that exact value. A null ParentId becomes "0" here but "" in
                // the parent-id overload.
                var data = await db.EgysegMenuSzerk
                    .Where(e => e.Tipus == tipus && e.If_egyseg == egyseg && (e.Modul == modul || (String.IsNullOrEmpty(modul) && (e.Modul == null || e.Modul == ""))))
                    .OrderBy(m => m.Sorrend)
                    .Select(m => new MenuRec(
                        m.If_menu ?? "",
                        m.ParentId ?? "0",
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
                    .ToListAsync();


                // This filter runs in memory after ToListAsync, so every matching row for the unit
                // is loaded before the rights check.
                return data.Where(m=>m.ShouldBeDisplayedWith(ids)).ToList();
            }
            catch (DbUpdateException ex)
            {
                // The inner exception's message is logged when there is one, otherwise the outer
                // message.
                As.LogTableInsert("GetMainMenu", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetMainMenu", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            // Callers get an empty list both on failure and when no entry matches, so the two
            // cases look the same.
            return new List<MenuRec>();
        }

        /// <summary>
        /// Get Dynamic menus from database
        /// </summary>
        /// <param name="parentid"></param>
        /// <param name="egyseg"></param>
        /// <returns></returns>
        public async Task<List<MenuRec>> GetMenu(string parentid, int egyseg)
        {
            try
            {

                HashSet<string> ids = As.GetJogok().Select(j => j.kod).ToHashSet();

                // The type is fixed to "fesz", so this overload returns only the children of
                // parentid within that type.
                var data = await db.EgysegMenuSzerk
                    .Where(e => e.Tipus == "fesz" && e.ParentId == parentid && e.If_egyseg == egyseg)
                    .OrderBy(m => m.Sorrend)
                    .Select(m => new MenuRec(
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
                    .ToListAsync();

                // Same in-memory rights filter as the type-and-module overload.
                return data.Where(m => m.ShouldBeDisplayedWith(ids)).ToList();
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("GetMainMenu", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetMainMenu", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            // As above, a logged failure and an empty menu both return an empty list.
            return new List<MenuRec>();
        }

    }
}
