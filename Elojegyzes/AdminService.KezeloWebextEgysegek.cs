/*
 * Saves the extra web details (INFO, IMG_URL, DETAIL_URL) for one IF_KEZELO, and lists the active
 * EGYSEG units with a flag for whether that IF_KEZELO is linked to each through EGYSKEZEL. The
 * save loads the row by key or creates one, copies the fields, logs the entity as JSON through
 * DbLog, then calls SaveChanges. Both methods pass any exception to LogTableInsert. The save then
 * returns a message from Cc, and the query returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;

namespace Elojegyzes {
    public partial class AdminService {
        public string KezeloWebextSave(KezeloWebextRec s) {
            KEZELO_WEBEXT kezeloWebAkc;

            // If a row with this key exists, Find loads it as a tracked entity, so the field
            // changes below are saved as an update.
            if (db.KEZELO_WEBEXT.Any(w => w.IF_KEZELO == s.IF_KEZELO)) {
                kezeloWebAkc = db.KEZELO_WEBEXT.Find(s.IF_KEZELO) !;
            } else {
                kezeloWebAkc = new KEZELO_WEBEXT();
            }

            kezeloWebAkc.IF_KEZELO = s.IF_KEZELO;
            kezeloWebAkc.INFO = s.INFO;
            kezeloWebAkc.IMG_URL = s.IMG_URL;
            kezeloWebAkc.DETAIL_URL = s.DETAIL_URL;

            // A new entity must be added to the set, or SaveChanges would not insert it.
            if (db.KEZELO_WEBEXT.Any(w => w.IF_KEZELO == s.IF_KEZELO) == false)
                db.KEZELO_WEBEXT.Add(kezeloWebAkc);

            try {
                DbLog(
                    tablak: "KEZELO_WEBEXT|"+s.IF_KEZELO,
                    funkcio: "SAVE",
                    honnan: "KezeloWebextSave",
                    tip: JsonConvert.SerializeObject(kezeloWebAkc));
                db.SaveChanges();
                // An empty string means the save succeeded.
                return "";
            } catch (DbUpdateException ex) {
                // The inner exception usually carries the database error, so it is logged in
                // preference to the wrapper.
                LogTableInsert("KezeloWebextSave", "save", ex.InnerException?.Message ?? ex.Message, GetKezelo());
                return Cc("Nem sikerült a mentés.");
            } catch (Exception ex) {
                LogTableInsert("KezeloWebextSave", "save", ex.InnerException?.Message ?? ex.Message, GetKezelo());
                return Cc("Nem sikerült a mentés.");
            }
        }
        public List<KezeloEgysegekRec> GetKezeloEgysegekById(decimal Id_Kezelo) {
            try {
                var myAkc =
                    from e in db.EGYSEG
                    where e.AKTIVEGYSEG == "I"
                    select new {
                        ID = e.ID_EGYSEG,
                        EGYSEGNEV = e.EGYSEGNEV,
                        BELSOKOD = e.BELSOKOD,
                        KezeloHasEgyseg = (from k in db.EGYSKEZEL
                                           where k.IF_KEZELO == Id_Kezelo
                                              && k.IF_EGYSEG == e.ID_EGYSEG
                                           select k.IF_EGYSEG).Count() > 0,
                        Aktiv = e.AKTIVEGYSEG == "I" ? true : false
                    };

                return myAkc
                    .Select(s => new KezeloEgysegekRec(s.ID, s.EGYSEGNEV, s.BELSOKOD, s.KezeloHasEgyseg, s.Aktiv))
                    .ToList();
            } catch (DbUpdateException ex) {
                LogTableInsert("GetKezeloEgysegekById", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            } catch (Exception ex) {
                LogTableInsert("GetKezeloEgysegekById", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            }
            // Reached only after an exception was caught and logged.
            return null !;
        }
    }
}
