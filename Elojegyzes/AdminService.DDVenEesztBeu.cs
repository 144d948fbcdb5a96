/*
 * Builds the option lists for the admin screens' drop-downs and handles one operator-record
 * update. Most lists come from lookup tables: each query filters rows to active or non-archived
 * ones, projects them into a small record of id and name, and copies those into SelectListItem
 * objects with the id as Value and the name as Text. The rest are fixed lists whose labels go
 * through N, and each returns a new list on every call. EesztClose clears one operator's
 * VALID_TIME and reports success or failure through its return string, and Getjson returns a
 * string decrypted from a fixed Base64 literal.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Rendering;
using Newtonsoft.Json.Linq;
using LinqToDB;


namespace Elojegyzes
{
    public partial class AdminService
    {
        #region VIZITDIJ_FIZMOD

        /// <summary>
        /// Keeps FEKVO_NYILATKOZAT rows whose ARCHIV is "N" and whose TIPUS is not "F". KOD becomes
        /// the option value and MEGNEV the label. The query has no OrderBy, so items appear in
        /// whatever order the database returns.
        /// </summary>
        public List<SelectListItem> DD_FEKVO_NYILATKOZAT()
        {
            var lst_SelectListItem = new List<SelectListItem>();
            // ToList runs the query once, so the loop below works on rows already in memory.
            var lstFEKVO_NYILATKOZAT = db.FEKVO_NYILATKOZAT.Where(f => f.ARCHIV == "N" && f.TIPUS != "F").Select(f => new VIZITDIJ_FIZMODRec(f.KOD, f.MEGNEV)).ToList();

            for (int i = 0; i < lstFEKVO_NYILATKOZAT.Count; i++)
            {
                lst_SelectListItem.Add(new SelectListItem
                {
                    Value = lstFEKVO_NYILATKOZAT[i].KOD.ToString(),
                    Text = lstFEKVO_NYILATKOZAT[i].MEGNEV
                });
            }
            return lst_SelectListItem;
        }

        #endregion

        #region VEN_OKMANYTIPUS / VEN_ALKALMASSAGICSOPORT / VEN_VIZSGALATTIPUS / VEN_VIZSGALATEREDMENYE / VEN_VIZSGALATCELJA

        /// <summary>
        /// Lists the active document types (AKTIV == "I"), keyed by ID_VEN_OKMANYTIPUS. The order
        /// is unspecified because no OrderBy is applied.
        /// </summary>
        public List<SelectListItem> DD_VenOkmanyTip()
        {
            var lst_SelectListItem = new List<SelectListItem>();
            var lstTip = db.VEN_OKMANYTIPUS.Where(t => t.AKTIV == "I").Select(t => new VEN_OKMANYTIPRec(t.ID_VEN_OKMANYTIPUS, t.MEGNEVEZES)).ToList();

            for (int i = 0; i < lstTip.Count; i++)
            {
                lst_SelectListItem.Add(new SelectListItem
                {
                    Value = lstTip[i].ID_VEN_OKMANYTIPUS.ToString(),
                    Text = lstTip[i].MEGNEVEZES
                });
            }
            return lst_SelectListItem;
        }

        /// <summary>
        /// Lists the active VEN_ALKALMASSAGICSOPORT rows by id and MEGNEVEZES, with the same AKTIV
        /// == "I" filter and no ordering as the other VEN lists.
        /// </summary>
        public List<SelectListItem> DD_VenAlkalmassagiCsop()
        {
            var lst_SelectListItem = new List<SelectListItem>();
            var lstCsop = db.VEN_ALKALMASSAGICSOPORT
                .Where(x => x.AKTIV == "I")
                .Select(x => new VEN_ALKALMASSAGICSOPORTREC(x.ID_VEN_ALKALMASSAGICSOPORT, x.MEGNEVEZES))
                .ToList();

            for (int i = 0; i < lstCsop.Count; i++)
            {
                lst_SelectListItem.Add(new SelectListItem
                {
                    Value = lstCsop[i].ID_VEN_ALKALMASSAGICSOPORT.ToString(),
                    Text = lstCsop[i].MEGNEVEZES
                });
            }
            return lst_SelectListItem;
        }

        /// <summary>
        /// Lists the active VEN_VIZSGALATTIPUS rows, using the id's ToString as the submitted
        /// value.
        /// </summary>
        public List<SelectListItem> DD_VenVizsgTip()
        {
            var lst_SelectListItem = new List<SelectListItem>();
            var lstVizsgTip = db.VEN_VIZSGALATTIPUS
                .Where(x => x.AKTIV == "I")
                .Select(x => new VEN_VIZSGALATTIPUSRec(x.ID_VEN_VIZSGALATTIPUS, x.MEGNEVEZES))
                .ToList();

            for (int i = 0; i < lstVizsgTip.Count; i++)
            {
                lst_SelectListItem.Add(new SelectListItem
                {
                    Value = lstVizsgTip[i].ID_VEN_VIZSGALATTIPUS.ToString(),
                    Text = lstVizsgTip[i].MEGNEVEZES
                });
            }
            return lst_SelectListItem;
        }

        /// <summary>
        /// Lists the active VEN_VIZSGALATEREDMENYE rows. An empty table or no active rows gives an
        /// empty list, not null.
        /// </summary>
        public List<SelectListItem> DD_VenVizsgEredmeny()
        {
            var lst_SelectListItem = new List<SelectListItem>();
            var lstVizsgEr = db.VEN_VIZSGALATEREDMENYE
                .Where(x => x.AKTIV == "I")
                .Select(x => new VEN_VIZSGALATEREDMENYERec(x.ID_VEN_VIZSGALATEREDMENYE, x.MEGNEVEZES))
                .ToList();

            for (int i = 0; i < lstVizsgEr.Count; i++)
            {
                lst_SelectListItem.Add(new SelectListItem
                {
                    Value = lstVizsgEr[i].ID_VEN_VIZSGALATEREDMENYE.ToString(),
                    Text = lstVizsgEr[i].MEGNEVEZES
                });
            }
            return lst_SelectListItem;
        }

        /// <summary>
        /// Lists the active VEN_VIZSGALATCELJA rows, following the same pattern as the other VEN
        /// lists in this region.
        /// </summary>
        public List<SelectListItem> DD_VenVizsgCelja()
        {
            var lst_SelectListItem = new List<SelectListItem>();
            var lstVizsgCelja = db.VEN_VIZSGALATCELJA
                .Where(x => x.AKTIV == "I")
                .Select(x => new VEN_VIZSGALATCELJARec(x.ID_VEN_VIZSGALATCELJA, x.MEGNEVEZES))
                .ToList();

            for (int i = 0; i < lstVizsgCelja.Count; i++)
            {
                lst_SelectListItem.Add(new SelectListItem
                {
                    Value = lstVizsgCelja[i].ID_VEN_VIZSGALATCELJA.ToString(),
                    Text = lstVizsgCelja[i].MEGNEVEZES
                });
            }
            
            return lst_SelectListItem;
        }

        #endregion

        #region EESZT adminjához

        /// <summary>
        /// Returns an empty string on success and "*" on any failure, so callers test the returned
        /// string rather than catching exceptions. On failure it sets a pop-up message and writes a
        /// log row.
        /// </summary>
        public string EesztClose(decimal kezelo)
        {
            try
            {
                // If no KEZELO has this key, k is null and the next line throws. The general catch
                // below then turns that into the "*" result.
                KEZELO k = db.KEZELO.Find(kezelo);
                k.VALID_TIME = null;
                // Only VALID_TIME is changed, so SaveChanges writes just that column of the
                // tracked operator.
                db.SaveChanges();
            }
            catch (Microsoft.EntityFrameworkCore.DbUpdateException e)
            {
                SetPopmessage(Cc("Nem sikerült a lezárás!"));
                // Logs the inner exception's message when there is one, because database errors
                // often carry the useful text there. GetKezelo supplies the acting user, not the
                // operator being closed.
                LogTableInsert("EesztClose", "update", e.InnerException?.Message ?? e.Message, GetKezelo());
                return "*";
            }
            catch (Exception e)
            {
                // Catches everything else, including a missing operator, and handles it the same
                // way as the database-update case.
                SetPopmessage(Cc("Nem sikerült a lezárás!"));
                LogTableInsert("EesztClose", "update", e.InnerException?.Message ?? e.Message, GetKezelo());
                return "*";
            }
            return "";
        }

        /// <summary>
        /// Lists the active EESZT_T_BEU_INTT rows ordered by ID, so unlike the VEN lists the option
        /// order is stable.
        /// </summary>
        public List<SelectListItem> DD_EesztBeuIntt()
        {
            var lst_SelectListItem = new List<SelectListItem>();
            var lstBeuIntt = db.EESZT_T_BEU_INTT.Where(x => x.AKTIV == "I")
                         .OrderBy(x => x.ID)
                         .Select(x => new EESZTINTTIPRec(x.ID, x.MEGNEVEZES)).ToList();

            for (int i = 0; i < lstBeuIntt.Count; i++)
            {
                lst_SelectListItem.Add(new SelectListItem
                {
                    Value = lstBeuIntt[i].ID.ToString(),
                    Text = lstBeuIntt[i].MEGNEVEZES
                });
            }
            return lst_SelectListItem;
        }

        /// <summary>
        /// Lists the active EESZT_T_BEU_OK rows ordered by ID. It reuses the EESZTINTTIPRec record
        /// because only ID and MEGNEVEZES are needed.
        /// </summary>
        public List<SelectListItem> DD_EesztBeuOk()
        {
            var lst_SelectListItem = new List<SelectListItem>();
            var lstBeuOk = db.EESZT_T_BEU_OK.Where(x => x.AKTIV == "I")
                         .OrderBy(x => x.ID)
                         .Select(x => new EESZTINTTIPRec(x.ID, x.MEGNEVEZES)).ToList();

            for (int i = 0; i < lstBeuOk.Count; i++)
            {
                lst_SelectListItem.Add(new SelectListItem
                {
                    Value = lstBeuOk[i].ID.ToString(),
                    Text = lstBeuOk[i].MEGNEVEZES
                });
            }
            return lst_SelectListItem;
        }

        /// <summary>
        /// Lists the non-archived rooms sorted by name, with a blank option first so the user can
        /// leave the choice empty.
        /// </summary>
        public List<SelectListItem> KezSzobaDD()
        {
            var kezSzobakQuery = db.KEZELOSZOBA.Where(ek => ek.ARCHIV == "N");
            // ToList materialises all non-archived rows first, so the projection and the sort by
            // Text run in memory with the default string comparer rather than in SQL.
            var kezSzobak = kezSzobakQuery.ToList().Select(ek => new { Id = ek.ID_KEZELOSZOBA, KezeloNev = ek.MEGNEV }).ToList()
                .Select(t => new SelectListItem { Value = t.Id.ToString(), Text = t.KezeloNev })
                .OrderBy(t => t.Text)
                .ToList();
            // The blank entry is inserted after sorting, so it stays at index 0 whatever the room
            // names are.
            kezSzobak.Insert(0, new SelectListItem { Value = "", Text = "" });
            return kezSzobak;
        }

        /// <summary>
        /// Day-of-week options numbered 0 to 6 starting with Sunday, the same numbering as
        /// System.DayOfWeek.
        /// </summary>
        public List<SelectListItem> NapokDD()
        {
            return new List<SelectListItem>
            {
                new SelectListItem {Value = "0", Text = N("Vasárnap")},
                new SelectListItem {Value = "1", Text = N("Hétfő")},
                new SelectListItem {Value = "2", Text = N("Kedd")},
                new SelectListItem {Value = "3", Text = N("Szerda")},
                new SelectListItem {Value = "4", Text = N("Csütörtök")},
                new SelectListItem {Value = "5", Text = N("Péntek")},
                new SelectListItem {Value = "6", Text = N("Szombat")},
            };
        }

        /// <summary>
        /// Week-recurrence choice: 0 means every week, 1 even weeks and 2 odd weeks.
        /// </summary>
        public List<SelectListItem> ParosDD()
        {
            return new List<SelectListItem>
            {
                new SelectListItem {Value = "0", Text = N("Minden hét")},
                new SelectListItem {Value = "1", Text = N("Páros hét")},
                new SelectListItem {Value = "2", Text = N("Páratlan hét")},
            };
        }

        /// <summary>
        /// Fixed numeric options from 5 to 180 in steps of 5, 36 items in all. The labels are the
        /// plain numbers and are not passed through N.
        /// </summary>
        public List<SelectListItem> DDosztas()
        {
            return new List<SelectListItem>{
                new SelectListItem {Value = "5", Text = "5"},
                new SelectListItem {Value = "10", Text = "10"},
                new SelectListItem {Value = "15", Text = "15"},
                new SelectListItem {Value = "20", Text = "20"},
                new SelectListItem {Value = "25", Text = "25"},
                new SelectListItem {Value = "30", Text = "30"},
                new SelectListItem {Value = "35", Text = "35"},
                new SelectListItem {Value = "40", Text = "40"},
                new SelectListItem {Value = "45", Text = "45"},
                new SelectListItem {Value = "50", Text = "50"},
                new SelectListItem {Value = "55", Text = "55"},
                new SelectListItem {Value = "60", Text = "60"},
                new SelectListItem {Value = "65", Text = "65"},
                new SelectListItem {Value = "70", Text = "70"},
                new SelectListItem {Value = "75", Text = "75"},
                new SelectListItem {Value = "80", Text = "80"},
                new SelectListItem {Value = "85", Text = "85"},
                new SelectListItem {Value = "90", Text = "90"},
                new SelectListItem {Value = "95", Text = "95"},
                new SelectListItem {Value = "100", Text = "100"},
                new SelectListItem {Value = "105", Text = "105"},
                new SelectListItem {Value = "110", Text = "110"},
                new SelectListItem {Value = "115", Text = "115"},
                new SelectListItem {Value = "120", Text = "120"},
                new SelectListItem {Value = "125", Text = "125"},
                new SelectListItem {Value = "130", Text = "130"},
                new SelectListItem {Value = "135", Text = "135"},
                new SelectListItem {Value = "140", Text = "140"},
                new SelectListItem {Value = "145", Text = "145"},
                new SelectListItem {Value = "150", Text = "150"},
                new SelectListItem {Value = "155", Text = "155"},
                new SelectListItem {Value = "160", Text = "160"},
                new SelectListItem {Value = "165", Text = "165"},
                new SelectListItem {Value = "170", Text = "170"},
                new SelectListItem {Value = "175", Text = "175"},
                new SelectListItem {Value = "180", Text = "180"}
            };
        }

        /// <summary>
        /// Lists the active EESZT_T_BEU_UTKTG rows ordered by ID, reusing EESZTINTTIPRec like the
        /// other EESZT lookups.
        /// </summary>
        public List<SelectListItem> DD_EesztBeuUktg()
        {
            var lst_SelectListItem = new List<SelectListItem>();
            var lstBeuUktg = db.EESZT_T_BEU_UTKTG.Where(x => x.AKTIV == "I")
                         .OrderBy(x => x.ID)
                         .Select(x => new EESZTINTTIPRec(x.ID, x.MEGNEVEZES)).ToList();

            for (int i = 0; i < lstBeuUktg.Count; i++)
            {
                lst_SelectListItem.Add(new SelectListItem
                {
                    Value = lstBeuUktg[i].ID.ToString(),
                    Text = lstBeuUktg[i].MEGNEVEZES
                });
            }
            return lst_SelectListItem;
        }

        /// <summary>
        /// Two fixed type options with values "1" and "2". Each label is passed through N.
        /// </summary>
        public List<SelectListItem> DD_EesztBeuTip()
        {
            var lst_SelectListItem = new List<SelectListItem>
            {
                new SelectListItem
                {
                    Value = "1",
                    Text = N("normal")
                },
                new SelectListItem
                {
                    Value = "2",
                    Text = N("Ellátóhelyen rögzített")
                }
            };
            return lst_SelectListItem;
        }

        /// <summary>
        /// Five fixed travel options with values "1" to "5"; these values are what the form
        /// submits.
        /// </summary>
        public List<SelectListItem> DD_EesztBeuUtk()
        {
            var lst_SelectListItem = new List<SelectListItem>
            {
                new SelectListItem{Value = "1",Text = N("Nem térített utazással")},
                new SelectListItem{Value = "2",Text = N("Útiköltség utalvánnyal")},
                new SelectListItem{Value = "3",Text = N("OEP finanszírozott betegszállító járművel")},
                new SelectListItem{Value = "4",Text = N("Laborminta")},
                new SelectListItem{Value = "5",Text = N("Egyéb")}
            };

            return lst_SelectListItem;
        }

        /// <summary>
        /// Certificate status options, where "0" means revoked and "1" means valid.
        /// </summary>
        public List<SelectListItem> DD_VenIgazolasStatusz()
        {
            var lst_SelectListItem = new List<SelectListItem>
            {
                new SelectListItem{Value = "0",Text = N("Visszavont")},
                new SelectListItem{Value = "1",Text = N("Érvényes")}
            };

            return lst_SelectListItem;
        }

        /// <summary>
        /// Decodes the Base64 literal to bytes and passes them with the key string to
        /// ADVAPI32.Decrypt, returning its result unchanged. Nothing is cached, so each call
        /// decodes and decrypts again.
        /// </summary>
        public string Getjson()
        {
            return ADVAPI32.Decrypt(Convert.FromBase64String("Pvkgj7Nik5uv8rKUOkNx+ZhUKen1ST/EcJTDAMMizgi0af+D8bDH1N1RgEWPDk8JnXEp3tgfNhpjlNUguBMUkQoj4NpFj8maFcy/LV0emnLZ3mKlAb3UuSS31ktHthWQRchkkE+FIcCaizPVVfDjec2gx2osO3WCaiZF1m4U8W0="), "<ENCRYPTION_KEY>");
        }

        #endregion

    }
}
