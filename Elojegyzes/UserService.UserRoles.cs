/*
 * Reads user records, checks and changes Identity role membership, stages and saves an
 * FE_BEOSZTOTTAK row, and reads unit rights and JOGCSOPORT entries. Queries go through the shared
 * db context and _userManager. Every method catches its exceptions, logs them through
 * As.LogTableInsert (using the inner exception message when there is one) and returns a fallback
 * value instead of throwing. Results are plain strings or nullable objects: "van"/"nincs" for role
 * presence, "I"/"N" for role changes, and "-1"/"" for the unit right check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elojegyzes.Data;
using Microsoft.AspNetCore.Identity;
using Elojegyzes.Models;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Elojegyzes.Data.Entities;
using static Elojegyzes.Models.UserModel;
using Newtonsoft.Json;

namespace Elojegyzes
{
    public partial class UserService
    {
        public Felhasznalo GetFelhasznalo(int id)
        {
            try
            {
                // Builds a new Felhasznalo from the listed columns. SingleOrDefault gives null
                // when no row has this id and throws when several do, which the catch also turns
                // into null.
                var fel = db.Felhasznalo.Where(f => f.Id == id)
                .Select(f => new Felhasznalo
                {
                    Id = f.Id,
                    Nev = f.Nev,
                    UserName = f.UserName,
                    NormalizedUserName = f.NormalizedUserName,
                    Email = f.Email,
                    NormalizedEmail = f.NormalizedEmail,
                    EmailConfirmed = f.EmailConfirmed,
                    PasswordHash = f.PasswordHash,
                    SecurityStamp = f.SecurityStamp,
                    ConcurrencyStamp = f.ConcurrencyStamp,
                    PhoneNumber = f.PhoneNumber,
                    PhoneNumberConfirmed = f.PhoneNumberConfirmed,
                    TwoFactorEnabled = f.TwoFactorEnabled,
                    LockoutEnd = f.LockoutEnd,
                    LockoutEnabled = f.LockoutEnabled,
                    AccessFailedCount = f.AccessFailedCount
                })
                .SingleOrDefault();
                return fel;
            }
            catch (DbUpdateException del)
            {
                // Logs under the id returned by As.GetKezelo(), and then reports failure as null,
                // just as for a missing row.
                As.LogTableInsert("GetFelhasznalo", "select", del.InnerException?.Message ?? del.Message, As.GetKezelo());
                return null;
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetFelhasznalo", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return null;
            }
        }

        /// <summary>
        /// Gives "van" only when the user exists and Role is among its roles. A missing user, an
        /// absent role and an exception all give "nincs", so callers cannot tell them apart.
        /// </summary>
        public async Task<string> GetUserRole(int Id, string Role)
        {
            try
            {
                var user = await _userManager.FindByIdAsync(Id.ToString());
                if (user == null)
                {
                    return "nincs";
                }
                var roles = await _userManager.GetRolesAsync(user);
                // Contains on the role list uses default string equality, so the role name must
                // match exactly as GetRolesAsync returns it.
                if (roles.Contains(Role) == true)
                {
                    return "van";
                }
                else
                {
                    return "nincs";
                }
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetUserRole", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return "nincs";
            }
        }

        public async Task<string> UserRoleAdd(int Id, string Role)
        {
            try
            {
                Felhasznalo user = new Felhasznalo();
                // Find looks at tracked entities first, then queries by key. An unknown Id leaves
                // user null, so AddToRoleAsync throws ArgumentNullException, which the catch turns
                // into "N".
                user = db.Felhasznalo.Find(Id);
                var result = await _userManager.AddToRoleAsync(user, Role);
                // A failed IdentityResult, for example when the user already holds the role, gives
                // "N" without any log entry. Only exceptions are logged.
                if (result.Succeeded == false) { return ("N"); }
                return ("I");
            }
            catch (Exception e)
            {
                As.LogTableInsert("UserRoleAdd", "insert", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return ("N");
            }
        }

        public async Task<string> UserRoleDel(int Id, string Role)
        {
            try
            {
                Felhasznalo user = new Felhasznalo();
                user = db.Felhasznalo.Find(Id);
                // As in UserRoleAdd, a null user from Find ends in the catch, and a failed result,
                // such as the user not being in the role, gives "N" without logging.
                var result = await _userManager.RemoveFromRoleAsync(user, Role);
                if (result.Succeeded == false) { return ("N"); }
                return ("I");
            }
            catch (Exception e)
            {
                As.LogTableInsert("UserRoleDel", "delete", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return ("N");
            }
        }

        /// <summary>
        /// Every path returns "", so success and failure can only be told apart through the log
        /// tables.
        /// </summary>
        public string AddBetegToBeosztottak(int Fi_Csopvez, decimal Fi_Beteg, decimal Id_Kezelo)
        {
            FE_BEOSZTOTTAK foELem = new FE_BEOSZTOTTAK();
            foELem.FI_CSOPVEZ = Fi_Csopvez;
            foELem.FI_DOLGOZO = Fi_Beteg;
            // Add only stages the row. Nothing reaches the database until SaveChanges below.
            db.FE_BEOSZTOTTAK.Add(foELem);
            try
            {
                // As.DbLog is called before SaveChanges, so it runs even when the save then fails.
                As.DbLog("FE_BEOSZTOTTAK|" + foELem.FI_CSOPVEZ.ToString(), "INSERT", JsonConvert.SerializeObject(foELem), "AddBetegToBeosztottak");
                db.SaveChanges();
            }
            catch (DbUpdateException del)
            {
                // Logs with the caller-supplied Id_Kezelo rather than As.GetKezelo(), unlike the
                // other methods here.
                As.LogTableInsert("AddBetegToBeosztottak", "add", del.InnerException == null ? del.Message : del.InnerException.Message, Id_Kezelo);
                return "";
            }
            catch (Exception e)
            {
                As.LogTableInsert("AddBetegToBeosztottak", "add", e.InnerException == null ? e.Message : e.InnerException.Message, Id_Kezelo);
                return "";
            }

            return "";
        }

        public string GetEgysgKezJog(decimal kezelo, decimal egyseg, string jog)
        {
            var aa = new
            {
                kezelo = kezelo,
                egyseg = egyseg,
                jog = jog,
            };

            try
            {
                // The filter already requires IF_JOGPAR == jog, so the selected value is either
                // jog itself or null when no row matches.
                var jogok = db.EGYSKEZJOG
               .Where(g => g.IF_KEZELO == aa.kezelo && g.IF_EGYSEG == aa.egyseg && g.IF_JOGPAR == aa.jog)
               .Select(g => g.IF_JOGPAR)
                .FirstOrDefault();
                // "-1" means no matching right (or an error), and "" means it exists. For example,
                // with kezelo 5, egyseg 12 and jog "X", one matching row gives "".
                if (jogok == null) { return "-1"; }
                return "";
            }
            catch (DbUpdateException del)
            {
                As.LogTableInsert("GetEgysgKezJog", "select", del.InnerException?.Message ?? del.Message, As.GetKezelo());
                return "-1";
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetEgysgKezJog", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return "-1";
            }
        }


        public List<GetJogcsoport> GetJogcsoport()
        {
            try
            {
                // Sorted by MEGNEV. On error an empty list is returned, so callers see the same
                // result as for an empty table.
                var ki = db.JOGCSOPORT
              .OrderBy(t => t.MEGNEV)
              .Select(t => new GetJogcsoport(t.ID_JOGCSOPORT, t.MEGNEV))
              .ToList();
                return ki;
            }
            catch (DbUpdateException del)
            {
                As.LogTableInsert("GetJogcsoport", "select", del.InnerException?.Message ?? del.Message, As.GetKezelo());
                return new List<GetJogcsoport>();
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetJogcsoport", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return new List<GetJogcsoport>();
            }
        }

        public GetJogcsoport GetJogcsoportOne(decimal id)
        {
            var aa = new
            {
                id = id
            };
            try
            {
                // SingleOrDefault gives null for an unknown id. Duplicate ids throw, and the catch
                // logs the exception and also returns null.
                var ki = db.JOGCSOPORT
              .Where(t => t.ID_JOGCSOPORT == aa.id)
              .Select(t => new GetJogcsoport(t.ID_JOGCSOPORT, t.MEGNEV))
              .SingleOrDefault();
                return ki;
            }
            catch (DbUpdateException del)
            {
                As.LogTableInsert("GetJogcsoportOne", "select", del.InnerException?.Message ?? del.Message, As.GetKezelo());
                return null;
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetJogcsoportOne", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return null;
            }
        }
    }
}
