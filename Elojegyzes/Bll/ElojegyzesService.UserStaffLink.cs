/*
 * Manages links between operators (KEZELO) and users, stored as FelhKezelo pairs, and looks up a
 * patient's allergy text. Listing offers only active operators that have no link yet, assigning
 * adds a pair only once, and deleting removes every pair of a user. The write methods return an
 * empty string on success or an As.N message on failure, logging errors through As.LogTableInsert.
 * The allergy lookup chooses which stored text goes to As.GetDoksi by whether CRYPT is set.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using static Elojegyzes.Models.Model;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elojegyzes.Bll
{
    public partial class ElojegyzesService
    {
        public List<BelepesChooseClass> GetActiveUserList()
        {
            try
            {
                // Active means AKTIVKEZELO equals "I"; FI_KEZELO is cast to decimal so Contains
                // can compare it with ID_KEZELO, excluding any operator that already appears in a
                // link.
                var r = (from k in Db.KEZELO
                         where k.AKTIVKEZELO == "I" && !(from f in Db.FelhKezelo select (decimal)f.FI_KEZELO).Contains(k.ID_KEZELO)
                         orderby k.KEZELONEV
                         select new { id = k.ID_KEZELO, b = k.BELEPOKOD, n = k.KEZELONEV });
                // Each entry is built with false as its last argument.
                return r.Select(t => new BelepesChooseClass(t.id, t.b, t.n, false)).ToList();
            }
            catch (DbUpdateException e)
            {
                As.LogTableInsert("GetActiveUserList", "select", e.InnerException == null ? e.Message : e.InnerException.Message, As.GetKezelo());
                return new List<BelepesChooseClass>();
            }
            catch (Exception e)
            {
                // Any failure yields an empty list, so callers see the same result for an error as
                // for no free operators.
                As.LogTableInsert("GetActiveUserList", "select", e.InnerException == null ? e.Message : e.InnerException.Message, As.GetKezelo());
                return new List<BelepesChooseClass>();
            }
        }

        public string SetFelhasznaloToKezelo(decimal id_kezelo, decimal id_felh, HttpContext h)
        {
            var param = new { id_kezelo, id_felh };
            try
            {
                // The existence check means a repeated call with the same ids inserts nothing and
                // still returns "".
                int rows = Db.FelhKezelo.Count(x => x.FI_KEZELO == param.id_kezelo && x.FI_Felhasznalo == param.id_felh);
                if (rows == 0)
                {
                    try
                    {
                        // The explicit decimal-to-long casts drop any fraction and throw
                        // OverflowException for out-of-range ids, which the inner catch turns into
                        // the failure message.
                        FelhKezelo r = new()
                        {
                            FI_KEZELO = (long)param.id_kezelo,
                            FI_Felhasznalo = (long)param.id_felh
                        };
                        Db.FelhKezelo.Add(r);
                        int saved = Db.SaveChanges();
                    }
                    catch (Exception e)
                    {
                        As.LogTableInsert("SetFelhasznaloToKezelo", "AddFelhKezelo", e.Message, param.id_kezelo);
                        return As.N("Nem sikerült a felhasználó hozzárendelése!");
                    }
                }
                return "";
            }
            catch (Exception e)
            {
                // Reached only when the count query fails; insert errors go to the inner catch.
                As.LogTableInsert("SetFelhasznaloToKezelo", "SelectFelhKezelo", e.Message, param.id_kezelo);
                return As.N("Nem sikerült a felhasználó hozzárendelése!");
            }
        }

        public string DelFelhasznaloToKezelo(decimal id_felh, HttpContext h)
        {
            var param = new { id_felh };
            try
            {
                var r =
                    Db.FelhKezelo.Where(x => x.FI_Felhasznalo == param.id_felh);
                // Removes every link of the user; with no matching rows SaveChanges writes nothing
                // and "" is still returned.
                Db.FelhKezelo.RemoveRange(r);
                var saved = Db.SaveChanges();
                return "";
            }
            catch (Exception e)
            {
                As.LogTableInsert("DelFelhasznaloToKezelo", "DeleteFelhKezelo", e.Message, param.id_felh);
                return As.N("Nem sikerült a törlés!");
            }
        }

        public string GetAllergiaBeteg(int beteg)
        {
            var param = new { beteg };
            var szorveg = "";
            // SingleOrDefault gives null when the patient has no row, so the result is "", and
            // throws when more than one row matches, which nothing here catches.
            var r = (from t in Db.ALLERGIA_SZOVEG
                     where t.IF_BETEG == param.beteg
                     select new AllergiaSzoveg(t.IF_BETEG, t.ALLERGIA, t.SZOVEG_NEW, t.TIPUS, t.CRYPT)).SingleOrDefault();
            if (r != null)
            {
                // A null CRYPT selects Szoveg, otherwise SzovegNew; CRYPT itself is passed to
                // As.GetDoksi in both cases.
                if (r.CRYPT == null)
                {
                    szorveg = As.GetDoksi(r.Szoveg, r.CRYPT);
                }
                else
                {
                    szorveg = As.GetDoksi(r.SzovegNew, r.CRYPT);
                }
            }

            return szorveg;
        }
    }
}
