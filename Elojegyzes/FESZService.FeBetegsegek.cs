/*
 * Looks up one disease record of a given category for an employee, joining the disease table with
 * the employee table to get the employee's name. The record is returned as a FeBetegsegClass
 * carrying a display label for its category. Any failure is logged together with the current
 * operator, and the method then returns null instead of throwing.
 */
using System;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models.Beteg;

namespace Elojegyzes
{
    public partial class FESZService
    {
        #region GetFeBetegsegek
        public FeBetegsegClass? GetFeBetegsegek(decimal id, string jelleg)
        {
            try
            {
                // Records whose employee row is missing are dropped by the join, even when the id
                // matches.
                var feBetegsegs = from f in Db.FE_BETEGSEG
                                  join d in Db.FE_MUNKAVALLALO on f.FI_MUNKAVALLALO equals d.ID_MUNKAVALLALO
                                  where (f.FI_MUNKAVALLALO == id) && (f.JELLEG == jelleg)
                                  select new
                                  {
                                      // The label comes from the one-letter code: 'f', 'e', 'i',
                                      // 'j' and 'o' each pass a heading to GetJelleg, and any
                                      // other code gets an empty label.
                                      Idbegteseg = f.ID_BETEGSEG,
                                      Fi_munkavallalo = f.FI_MUNKAVALLALO,
                                      Jelleg = f.JELLEG,
                                      Leiras = f.SZOVEG_NEW,
                                      Dolgozo = d.NEV,
                                      Jellegnev = (f.JELLEG == "f" ? GetJelleg("Korábbi foglalkozási betegségek") :
                                          f.JELLEG == "e" ? GetJelleg("Előző betegségek / műtétek") :
                                          f.JELLEG == "i" ? GetJelleg("Jelenlegi idült betegségek") :
                                          f.JELLEG == "j" ? GetJelleg("Jelenlegi foglalkozási betegségek") :
                                          f.JELLEG == "o" ? GetJelleg("Időközbeni egészségváltozások, orvosi ténykedések és megállapítások") : ""),
                                      Crypt = f.CRYPT,
                                      Szoveg = ""
                                  };
                // The query runs here, and SingleOrDefault gives null when nothing matches; two or
                // more matches throw, which is caught below.
                return feBetegsegs.Select(t => new FeBetegsegClass(t.Idbegteseg
                    , t.Fi_munkavallalo, t.Jelleg, t.Leiras, t.Dolgozo, t.Jellegnev, t.Crypt, t.Szoveg)).SingleOrDefault();
            }
            catch (DbUpdateException e)
            {
                // The inner exception's message is preferred because it usually holds the
                // database's own error text.
                As.LogTableInsert("GetFeBetegsegek", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetFeBetegsegek", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
            }
            // Reached only after an exception has been logged.
            return null;
        }
        #endregion
    }
}
