/*
 * Partial AdminService methods that reopen, restore or move a HISTORY event, and build option
 * lists for views. Each write method finds the event by key in the shared db context, changes its
 * fields, passes a JSON snapshot to DbLog and then calls SaveChanges. It returns an empty string
 * on success and a message otherwise, so callers must treat any non-empty result as failure. The
 * list methods read lookup tables, filtered by active or archive flags where shown, and map each
 * row to a SelectListItem; two return fixed lists. KezeloKarbKezeloList logs a failed query and
 * returns null.
 */
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Runtime.CompilerServices;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;

namespace Elojegyzes
{
    public partial class AdminService
    {
        public string EsemUjranyitas(decimal Id_Esem, decimal Fi_Kezelo, string Indoklas, decimal KeroKezeloId)
        {
            HISTORY mymod = db.HISTORY.Find(Id_Esem);
            string Uzenet = string.Empty;
            if (mymod != null)
            {
                // Only event types "E" and "J" get their departure time cleared, so the reopened
                // event has no end time; other types keep TAVOZASIDO unchanged.
                if (mymod.HISTTIPUS == "E" || mymod.HISTTIPUS == "J")
                    mymod.TAVOZASIDO = null;
                // "N" marks the event as open again; together with FI_MODOSITO these are the only
                // changes that SaveChanges persists.
                mymod.HISTLEZARVA = "N";
                mymod.FI_MODOSITO = Fi_Kezelo;

                // The HISTORY_NAPLO_BFEL object is built here and only used as the serialized
                // payload of the DbLog call below.
                var newNaplo = new HISTORY_NAPLO_BFEL();
                newNaplo.FI_HISTORY = mymod.ID_HISTORY;
                newNaplo.FI_VIZSKER = null;
                // The log keeps three different people: the event's own handler (FI_KEZELO), the
                // requester (FI_KEZELO_KERO), while the acting user Fi_Kezelo goes only into the
                // event's FI_MODOSITO.
                newNaplo.FI_KEZELO = mymod.FI_KEZELO;
                newNaplo.INDOKLAS = Indoklas;
                newNaplo.FI_KEZELO_KERO = KeroKezeloId;
                newNaplo.MUVELET = "Esemény felnyitása";
                newNaplo.DATUM = DateTime.Now;
                try
                {
                    // DbLog and SaveChanges share one try block, so an exception from either is
                    // returned as text instead of being thrown.
                    DbLog( "HISTORY|" + Id_Esem.ToString(), "SAVE",  JsonConvert.SerializeObject(newNaplo), "EsemUjranyitas");
                    db.SaveChanges();
                    return Uzenet;
                }
                catch (Exception ex)
                {
                    // Only the outer exception message is returned; an inner database error text
                    // is not included.
                    return ex.Message;
                }
            }
            else
            {
                // Appending to the empty Uzenet gives a result that begins with a line break,
                // unlike the other not-found messages here.
                Uzenet += "\r\n Nem található az esemény!";
                return Uzenet;
            }
        }

        public string EsemVisszaallit(decimal Id_Esem, decimal Fi_Kezelo)
        {
            HISTORY mymod = db.HISTORY.Find(Id_Esem);
            if (mymod != null)
            {
                // Only an event whose HISTLEZARVA is "T" can be restored; for any other value the
                // method returns a message and saves nothing.
                if (mymod.HISTLEZARVA != "T")
                {
                    return "Az esemény nincs lezárva!";
                }
                mymod.HISTLEZARVA = "I";
                mymod.FI_MODOSITO = Fi_Kezelo;
                try
                {
                    // Here the modified HISTORY entity itself is serialized for the log, not a
                    // separate log record.
                    DbLog( "HISTORY|" + Id_Esem.ToString(), "SAVE",  JsonConvert.SerializeObject(mymod), "EsemVisszaallit");
                    db.SaveChanges();
                    return "";
                }
                catch (Exception ex)
                {
                    return ex.Message;
                }
            }
            else
            {
                return "Nem található az esemény!";
            }
        }

        /// <summary>
        /// Osztályok, csoportok
        /// </summary>
        public List<EgysegSelectWithNyomt> GetEgysegSelectForOsztCsere(string histtip)
        {
            // Returns active units whose RENDSZERTIPUS equals histtip, ordered by name; Jel is
            // always false and Szures always empty in the result.
            return db.EGYSEG
                .Where(e => e.AKTIVEGYSEG == "I" && e.RENDSZERTIPUS == histtip)
                .OrderBy(e => e.EGYSEGNEV)
                .Select(e => new
                {
                    Id_egyeg = e.ID_EGYSEG,
                    Egysegnev = e.EGYSEGNEV,
                    Rtipus = e.RENDSZERTIPUS,
                    Belsokod = e.BELSOKOD,
                    Jelentokod = e.JELENTOKOD,
                    Jel = false,
                    Szures = ""
                })
                .Select(t => new EgysegSelectWithNyomt(
                    t.Id_egyeg,
                    t.Egysegnev,
                    t.Rtipus,
                    t.Belsokod,
                    t.Jelentokod,
                    t.Jel,
                    t.Szures))
                .Distinct()
                .ToList();
        }

        public string OsztalyCsere(decimal Id_Hist, decimal Id_Egyseg, string Naploszam, decimal Id_Kezelo)
        {
            // The event is looked up by Id_Hist, and the same value is used below to find the
            // related JAROBETEG row.
            HISTORY mymod = db.HISTORY.Find(Id_Hist);
            if (mymod != null)
            {
                // Moving the event to another unit also replaces its handler with Id_Kezelo.
                mymod.FI_EGYSEG = Id_Egyseg;
                mymod.FI_KEZELO = Id_Kezelo;

                var mymodbe = db.JAROBETEG.Where(w => w.IF_JAROBETEG == Id_Hist).FirstOrDefault();
                // NAPLOSZAM is updated only when a matching JAROBETEG row exists; decimal.Parse
                // runs outside the try block, so a non-numeric Naploszam throws to the caller
                // instead of being returned as text.
                if (mymodbe != null)
                    mymodbe.NAPLOSZAM = decimal.Parse(Naploszam);

                try
                {
                    // The log snapshot covers only the HISTORY entity, while SaveChanges also
                    // writes the JAROBETEG change.
                    DbLog( "HISTORY|" + Id_Hist.ToString(), "SAVE",  JsonConvert.SerializeObject(mymod), "OsztalyCsere");
                    db.SaveChanges();
                    return "";
                }
                catch (Exception ex)
                {
                    return ex.Message;
                }
            }
            else
            {
                return "Nincs ilyen esemény!";
            }
        }

        /// <summary>
        /// Ver.csop. elem. select - GetVERCSOP
        /// GetDD_VERCSOP
        /// </summary>
        public List<SelectListItem> DD_VERCSOP()
        {
            List<SelectListItem> ddData = new List<SelectListItem>();

            // ID_VERCSOP is used as the option value without conversion, and every row is listed
            // with no filter or ordering.
            List<VERCSOPRec> vercsopRecs = db._VERCSOP.Select(v => new VERCSOPRec(v.ID_VERCSOP, v.VERCSOPNEV)).ToList();
            for (int i = 0; i < vercsopRecs.Count; i++)
            {
                ddData.Add(new SelectListItem
                {
                    Value = vercsopRecs[i].ID_VERCSOP,
                    Text = vercsopRecs[i].VERCSOPNEV
                });
            }
            return ddData;
        }

        /// <summary>
        /// közt.jelleg select - GetKOZTEREK_JELLEGE
        /// GetDD_KozteruletJelleg
        /// </summary>
        public List<SelectListItem> DD_KozteruletJelleg()
        {
            List<SelectListItem> ddData = new List<SelectListItem>();

            // The name serves as both value and text, so the selected value is the name itself.
            List<GetStringRec> list = db.KOZTEREK_JELLEGE.Select(v => new GetStringRec(v.NEV)).ToList();
            for (int i = 0; i < list.Count; i++)
            {
                ddData.Add(new SelectListItem
                {
                    Value = list[i].Ertek,
                    Text = list[i].Ertek
                });
            }
            return ddData;
        }

        public List<SelectListItem> DD_BIZTOSITOK()
        {
            List<SelectListItem> ddData = new List<SelectListItem>();
            // Only rows with ARCHIV "N" are offered.
            List<BIZTOSITOKRec> BIZTOSITOKRecs = db.BIZTOSITOK.Where(b => b.ARCHIV == "N").Select(b => new BIZTOSITOKRec(b.ID_BIZTOSITOK, b.MEGNEV)).ToList();
            for (int i = 0; i < BIZTOSITOKRecs.Count; i++)
            {
                ddData.Add(new SelectListItem
                {
                    Value = BIZTOSITOKRecs[i].ID_BIZTOSITOK.ToString(),
                    Text = BIZTOSITOKRecs[i].MEGNEV
                });
            }
            // An empty-value item is inserted at index 0 with the text from N("ures_adat"), so the
            // first option stands for no selection.
            ddData.Insert(0, new SelectListItem()
            {
                Value = "",
                Text = N("ures_adat")
            });
            return ddData;
        }

        public List<SelectListItem> DD_LAKCIM_TIPUS()
        {
            List<SelectListItem> ddData = new List<SelectListItem>();
            // Same ARCHIV "N" filter as the insurer list, but without a leading empty option.
            List<LAKCIM_TIPUSRec> LAKCIM_TIPUSRecs = db.LAKCIM_TIPUS.Where(l => l.ARCHIV == "N").Select(l => new LAKCIM_TIPUSRec(l.ID_LAKCIM_TIPUS, l.MEGNEV)).ToList();
            for (int i = 0; i < LAKCIM_TIPUSRecs.Count; i++)
            {
                ddData.Add(new SelectListItem
                {
                    Value = LAKCIM_TIPUSRecs[i].ID_LAKCIM_TIPUS,
                    Text = LAKCIM_TIPUSRecs[i].MEGNEV,
                });
            }
            return ddData;
        }

        public List<SelectListItem> DD_OkmanyTip()
        {
            List<SelectListItem> ddData = new List<SelectListItem>();
            // Only rows with AKTIV "I" are listed, sorted by MEGNEVEZES before projection.
            List<OKMANYTIPUSRec> OKMANYTIPUSRecs = db.OKMANYTIPUS.Where(o => o.AKTIV == "I")
                .OrderBy(o => o.MEGNEVEZES)
                .Select(o => new OKMANYTIPUSRec(o.ID_OKMANYTIPUS, o.MEGNEVEZES)).ToList();
            for (int i = 0; i < OKMANYTIPUSRecs.Count; i++)
            {
                ddData.Add(new SelectListItem
                {
                    Value = OKMANYTIPUSRecs[i].ID_OKMANYTIPUS.ToString(),
                    Text = OKMANYTIPUSRecs[i].MEGNEVEZES
                });
            }
            return ddData;
        }

        public List<SelectListItem> DD_EesztKommTip()
        {
            // A fixed list of four options whose value and text are the same and are not passed
            // through translation.
            return new List<SelectListItem>()
            {
                new SelectListItem()
                {
                    Value = "USER",
                    Text = "USER"
                },
                new SelectListItem()
                {
                    Value = "OTP",
                    Text = "OTP"
                },
                new SelectListItem()
                {
                    Value = "X509",
                    Text = "X509"
                },
                new SelectListItem()
                {
                    Value = "eSzig",
                    Text = "eSzig"
                },
            };
        }
        
        /// <summary>
        /// JogsiKatDD - StatisztikaController
        /// </summary>
        public List<SelectListItem> DD_JogsiKatDD()
        {
            // Values "1" and "2" are fixed, and only the display text goes through Cc.
            return new List<SelectListItem>()
            {
                new SelectListItem{Value = "1", Text = Cc("I. csoport")},
                new SelectListItem{Value = "2", Text = Cc("II. csoport") }
            };
        }
        
        /// <summary>
        /// listbox Kezelők
        /// </summary>
        public List<KezeloKarbQRec> KezeloKarbKezeloList()
        {
            try
            {
                // Lists every handler regardless of AKTIVKEZELO, ordered by name.
                return db.KEZELO
                    .OrderBy(k => k.KEZELONEV)
                    .Select(k => new KezeloKarbQRec(k.ID_KEZELO, k.BELEPOKOD, k.KEZELONEV, k.AKTIVKEZELO, k.KEZELOTIP))
                    .ToList();
            }
            catch (DbUpdateException exc)
            {
                // The inner exception message is logged when there is one, otherwise the outer
                // one, together with the current user from GetKezelo.
                LogTableInsert("KezeloKarbKezeloList", "select", exc.InnerException?.Message ?? exc.Message, GetKezelo());
            }
            catch (Exception exc)
            {
                LogTableInsert("KezeloKarbKezeloList", "select", exc.InnerException?.Message ?? exc.Message, GetKezelo());
            }
            // On failure the result is null rather than an empty list, so callers must check for
            // null.
            return null;
        }
    }
}
