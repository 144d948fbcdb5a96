using System;
using System.Collections.Generic;
using System.Linq;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using static Elojegyzes.Models.UserModel;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes.Bll
{
    public partial class ElojegyzesService
    {
        /// <summary>
        /// Every sign-in user (Identity Felhasznalo) with the staff record (KEZELO) linked to it
        /// through FelhKezelo, ordered by user name: one row per link, and one row with an empty
        /// staff part for a user not linked yet. Admin is 1 when the user has the "Administrators"
        /// role, else 0. id_user is the signed-in operator, named in the log on failure (0 on the
        /// first sign-in of RootAdmin, who has no staff record yet).
        /// </summary>
        public List<FelhesznaloKezeloRec> GetFelhasznloToKezelo(int id_user)
        {
            try
            {
                var r = (from f in Db.Felhasznalo
                         from fk in Db.FelhKezelo.Where(x => x.FI_Felhasznalo == f.Id).DefaultIfEmpty()
                         from k in Db.KEZELO.Where(k => fk != null && k.ID_KEZELO == fk.FI_KEZELO).DefaultIfEmpty()
                         orderby f.UserName, k.KEZELONEV
                         select new
                         {
                             f.Id,
                             f.Nev,
                             f.UserName,
                             Id_kezelo = k != null ? (decimal?)k.ID_KEZELO : null,
                             Belepokod = k != null ? k.BELEPOKOD : null,
                             Kezelonev = k != null ? k.KEZELONEV : null,
                             Aktivkezelo = k != null ? k.AKTIVKEZELO : null,
                             Admin = (from ur in Db.UserRoles
                                      join ro in Db.Roles on ur.RoleId equals ro.Id
                                      where ur.UserId == f.Id && ro.Name == "Administrators"
                                      select ur.UserId).Any() ? 1 : 0
                         }).AsNoTracking().ToList();
                return r.Select(t => new FelhesznaloKezeloRec(t.Id, t.Nev, t.UserName, t.Id_kezelo, t.Belepokod, t.Kezelonev, t.Aktivkezelo, t.Admin)).ToList();
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetFelhasznloToKezelo", "select", e.InnerException == null ? e.Message : e.InnerException.Message, id_user);
                return new List<FelhesznaloKezeloRec>();
            }
        }
    }
}
