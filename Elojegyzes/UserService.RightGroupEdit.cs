/*
 * Reads and edits permission-group data: the item rows linked to a group, the active pairs with a
 * per-group flag, a group's whole item set rebuilt from a comma-separated key string, and group
 * names. Every method catches exceptions and passes the message (the inner exception's, if
 * present) to As.LogTableInsert. On failure, reads return an empty list and writes return As.N's
 * result; writes return an empty string on success. Writes go through db.SaveChanges and are
 * preceded by an As.DbLog call with the serialized rows.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using static Elojegyzes.Models.UserModel;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.AspNetCore.Identity.UI.Services;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QRCoder;
using System.Web;
using static System.Net.Mime.MediaTypeNames;

namespace Elojegyzes
{
    public partial class UserService
    {
        public List<GetJogtetelek> GetJogetetelek(decimal id)
        {
            try
            {
                // The pair name comes from a correlated subquery on _JOGPAR for each row;
                // FirstOrDefault yields null when no pair with that ID exists.
                var rt = db.JOGTETELEK.Where(s => s.FI_JOGCSOPORT == id).Select(s => new GetJogtetelek(s.ID_JOGTETELEK, s.FI_JOGCSOPORT, s.FI_MODUL, s.FI_JOGPAR, db._JOGPAR.Where(p => p.ID_JOGPAR == s.FI_JOGPAR).Select(p => p.JOGPARNEV).FirstOrDefault())).ToList();
                return rt;
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("GetJogetetelek", "select", ex.InnerException != null ? ex.InnerException.Message : ex.Message, As.GetKezelo());
                return new List<GetJogtetelek>();
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetJogetetelek", "select", ex.InnerException != null ? ex.InnerException.Message : ex.Message, As.GetKezelo());
                return new List<GetJogtetelek>();
            }

        }

        public List<GetJogtetel> GetJogtetel(decimal id)
        {
            try
            {
                // The flag is false only when exactly one JOGTETELEK row links this group to the
                // pair. Zero or two or more give true; for example, a pair linked once gives false
                // and an unlinked pair gives true. The query runs at ToList below, inside the try.
                var rt = db._JOGPAR.Where(s => s.AKTIV == "I").Select(s => new GetJogtetel(s.ID_JOGPAR, s.JOGPARNEV, s.IF_MODUL, db.JOGTETELEK.Where(t => t.FI_JOGCSOPORT == id && t.FI_JOGPAR == s.ID_JOGPAR).Count() == 1 ? false : true));
                return rt.ToList();
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("GetJogtetel", "select", ex.InnerException != null ? ex.InnerException.Message : ex.Message, As.GetKezelo());
                return new List<GetJogtetel>();
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetJogtetel", "select", ex.InnerException != null ? ex.InnerException.Message : ex.Message, As.GetKezelo());
                return new List<GetJogtetel>();
            }

        }

        /// <summary>
        /// The caller's kezelo is used for logging here, while the other methods in this file call
        /// As.GetKezelo().
        /// </summary>
        public string SaveJogtetel(int csop, string kulcs, decimal kezelo)
        {
            try
            {
                // The delete is committed by its own SaveChanges before any insert. If a later
                // insert fails, the group keeps only the rows inserted so far.
                var del = db.JOGTETELEK.Where(x => x.FI_JOGCSOPORT == csop).ToList();
                if (del.Any())
                {
                    db.JOGTETELEK.RemoveRange(del);
                    As.DbLog("JOGTETELEK|" + csop.ToString(), "DELETE", JsonConvert.SerializeObject(del), "SaveJogtetel");
                    db.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                As.LogTableInsert("SaveJogtetel", "delete", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                return As.N("Nem sikerült a mentés!");
            }
            // A null key string leaves the group with no items and still reports success.
            if (kulcs == null)
            {
                return "";
            }
            // Empty entries are dropped, so "A,,B" gives ["A","B"]. Values are neither trimmed nor
            // de-duplicated, so " B" keeps its space.
            string[] partData = kulcs.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < partData.Count(); i++)
            {
                try
                {
                    var jt = new JOGTETELEK
                    {
                        FI_JOGCSOPORT = (decimal)csop,
                        FI_MODUL = "H",
                        FI_JOGPAR = partData[i]
                    };
                    db.JOGTETELEK.Add(jt);
                    As.DbLog("JOGTETELEK|" + csop.ToString(), "INSERT", JsonConvert.SerializeObject(jt), "SaveJogtetel");
                    // Each row is saved separately, and the first failure ends the loop with the
                    // earlier rows already stored.
                    db.SaveChanges();
                }
                catch (Exception ex)
                {
                    As.LogTableInsert("SaveJogtetel", "insert", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                    return As.N("Nem sikerült a mentés!");
                }

            }
            return "";
        }

        public string SaveJogcsoport(int id, string nev)
        {
            var jcs = new JOGCSOPORT();
            // A positive id loads the tracked row so that setting MEGNEV updates it. Only id 0
            // adds a new row below.
            if (id > 0)
            {
                jcs = db.JOGCSOPORT.Find((decimal)id);
            }
            else
            {
                jcs = new JOGCSOPORT();
            }
            jcs.MEGNEV = nev;

            if (id == 0)
            {
                db.JOGCSOPORT.Add(jcs);
            }
            try
            {
                // The log is written before SaveChanges, so a new group's key is whatever the
                // entity holds before the save. The label is "INSERT" for renames too.
                As.DbLog("JOGCSOPORT|" + jcs.ID_JOGCSOPORT.ToString(), "INSERT", JsonConvert.SerializeObject(jcs), "SaveJogcsoport");
                db.SaveChanges();
            }
            catch (Exception ex)
            {
                As.LogTableInsert("SaveJogcsoport", "insert", ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
                return As.N("Nem sikerült a mentés!");
            }

            return "";
        }
    }
}
