/*
 * Deletes rows of several tables through the shared Db context and saves one OLTASOK row. Every
 * method records an As.DbLog entry before calling SaveChanges. The methods report results as
 * strings: an empty string means success, and any other text is a marker, an error message or the
 * result of Cc.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models.Fesz;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;

namespace Elojegyzes {
    public partial class FESZService {
        public async Task<string> BnoStarLe(decimal id, decimal egyseg) {
            try {
                // The query stays unexecuted. RemoveRange enumerates it, and the serialization
                // below runs it again. Both happen before SaveChanges, so the log still sees the
                // matching rows.
                var n = Db.EGYSBNO.Where(e => e.IF_BNO.Equals(id) && e.IF_EGYSEG.Equals(egyseg));
                Db.EGYSBNO.RemoveRange(n);
                As.DbLog("EGYSBNO|" + id.ToString(), "delete", JsonConvert.SerializeObject(n), "BnoStarLe");
                // If nothing matches id and egyseg, nothing is deleted and the method still
                // returns "".
                await Db.SaveChangesAsync();
            } catch (Exception e) {
                await As.LogTableInsertAsync("BnoStar", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                // "*" is the failure marker returned to the caller. The log entry holds the inner
                // exception's message if there is one.
                return "*";
            }
            return "";
        }

        public async Task<string> BeavStarLe(decimal id, decimal egyseg) {
            try {
                // Does the same as BnoStarLe, but on EGYSBEAV, keyed by IF_BEAV.
                var n = Db.EGYSBEAV.Where(e => e.IF_BEAV.Equals(id) && e.IF_EGYSEG.Equals(egyseg));
                Db.EGYSBEAV.RemoveRange(n);
                As.DbLog("EGYSBEAV|" + id.ToString(), "delete", JsonConvert.SerializeObject(n), "BeavStarLe");
                await Db.SaveChangesAsync();
            } catch (Exception e) {
                await As.LogTableInsertAsync("BnoStar", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return "*";
            }
            return "";
        }

        public string BnoDel(decimal diagnozis) {
            try {
                // Only the first row with this ID is removed.
                DIAGNOZIS? b = Db.DIAGNOZIS.FirstOrDefault(x => x.ID_DIAGNOZIS == diagnozis);
                if (b != null) {
                    Db.DIAGNOZIS.Remove(b);
                    As.DbLog("DIAGNOZIS|" + diagnozis.ToString(), "delete", JsonConvert.SerializeObject(b), "BnoDel");
                    Db.SaveChanges();
                    return "";
                } else {
                    // When no row has the given ID, the result of Cc for "TorolSiker" is returned
                    // instead of "".
                    return Cc("TorolSiker");
                }
            } catch (Exception e) {
                // Unlike the Star methods, this writes no log entry. It returns the exception
                // text, so callers get non-empty text on failure.
                return e.InnerException != null ? e.InnerException.Message : e.Message;
            }
        }

        /// <summary>
        /// Mirrors BnoDel for AMBBEAV rows.
        /// </summary>
        public string OenoDel(decimal ID_AMBBEAV) {
            try {
                AMBBEAV? b = Db.AMBBEAV.FirstOrDefault(x => x.ID_AMBBEAV == ID_AMBBEAV);
                if (b != null) {
                    Db.AMBBEAV.Remove(b);
                    As.DbLog("AMBBEAV|" + ID_AMBBEAV.ToString(), "delete", JsonConvert.SerializeObject(b), "OenoDel");
                    Db.SaveChanges();
                    return "";
                } else {
                    return Cc("TorolSiker");
                }
            } catch (Exception e) {
                return e.InnerException != null ? e.InnerException.Message : e.Message;
            }
        }

        public string OltasokSave(OltasokSavetRec o) {
            OLTASOK? oltas = new();
            if (o.ID_OLTASOK > 0) {
                // Find returns the entity tracked by Db, so the assignments below become an update
                // at SaveChanges with no Add.
                oltas = Db.OLTASOK.Find(o.ID_OLTASOK);
            } else {
                oltas.ID_OLTASOK = 0;
            }
            oltas.FI_BETEG = o.FI_BETEG;
            oltas.FI_ELLEN = o.FI_ELLEN;
            oltas.FI_KEZELO = o.FI_KEZELO;
            oltas.FI_BEADO = o.FI_BEADO;
            oltas.FI_GYOGYSZ = o.FI_GYOGYSZ;
            oltas.DATUM = o.DATUM;
            // The boolean is stored as "I" when true and "N" when false.
            if (o.munkakor) {
                oltas.MUNKAKORHOZ = "I";
            } else {
                oltas.MUNKAKORHOZ = "N";
            }
            oltas.OLTOANYAG = o.OLTOANYAG;
            oltas.HATOANYAG = o.HATOANYAG;
            oltas.SOR = o.SOR;
            oltas.GYSZAM = o.GYSZAM;
            oltas.KOV_DATUM = o.KOVDATUM;
            oltas.ELOJEGYZ_DATUM = o.ELOJEGYZDATUM;
            oltas.LEIRAS = o.LEIRAS;
            oltas.UTI_CEL = o.UTICEL;
            oltas.UTAZAS_IDEJE = o.UTAZASIDEJE;
            oltas.UTAZAS_HOSSZA = o.UTAZASHOSSZA;
            oltas.MODDATUM = DateTime.Now;
            oltas.fe_vizsgalat = o.fe_vizsgalat;
            // Every save, including an update, resets ARCHIV to "N" and stamps MODDATUM with the
            // local time.
            oltas.ARCHIV = "N";
            oltas.FI_MUNKAKOR = o.FI_MUNKAKOR;
            // Only a new record, created with ID 0, is added. It is added after its fields are
            // set.
            if (oltas.ID_OLTASOK == 0) {
                Db.OLTASOK.Add(oltas);
            }
            try {
                // For a new record the log key reads "OLTASOK|0", because DbLog runs before
                // SaveChanges assigns the key.
                As.DbLog("OLTASOK|" + oltas.ID_OLTASOK.ToString(), "save", JsonConvert.SerializeObject(oltas), "Oltasok");
                Db.SaveChanges();
            } catch (DbUpdateException ex) {
                As.LogTableInsert("OltasokSave", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                // Both catch branches log the error and return the same Cc text, so the caller
                // cannot tell a database update error from other failures.
                return Cc("Hiba a mentés során!");
            } catch (Exception e) {
                As.LogTableInsert("OltasokSave", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return Cc("Hiba a mentés során!");
            }
            return "";
        }
    }
}
