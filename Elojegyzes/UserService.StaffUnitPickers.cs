/*
 * Builds lookup lists for pickers: staff rows filtered by three flag columns and sorted by name,
 * and units that have at least one row in Rendelesi_Nap. Each method runs one EF Core query on the
 * shared db context and materializes it with ToList inside a try block. On any exception, it logs
 * the method name, "select", the message and the current user through As.LogTableInsert. It then
 * returns an empty list, so every path hands the caller a list. The three unit methods use the
 * same existence filter and differ only in the shape of what they return.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;

using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using static Elojegyzes.Models.UserModel;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace Elojegyzes
{
    public partial class UserService
    {
        /// <summary>
        /// Kezelő listát ad vissza a szűrésnek
        /// </summary>
        /// <returns>Kezelők listája</returns>

        public List<KezeloQueryRec> KezeloValaszt()
        {
            try
            {
                // A row is kept only when AKTIVKEZELO equals "I", KEZELOTIP equals "O" and
                // ELOJEGYZES equals "I". Any other value, null included, in one of these columns
                // drops the row. The anonymous projection limits the read to four columns before
                // each KezeloQueryRec is built from them.
                var kezelok = db.KEZELO
                .Where(k => k.AKTIVKEZELO == "I" && k.KEZELOTIP == "O" && k.ELOJEGYZES == "I")
                .OrderBy(k => k.KEZELONEV)
                .Select(k => new 
                {
                    Id_kezelo = k.ID_KEZELO,
                    Kezelonev = k.KEZELONEV,
                    Belepokod = k.BELEPOKOD,
                    Kezelotip = k.KEZELOTIP
                 })
                .Select(t => new KezeloQueryRec(
                    t.Id_kezelo,
                    t.Kezelonev,
                    t.Belepokod,
                    t.Kezelotip
                 )).ToList();
                // ToList runs the query here, inside the try block. Database errors therefore
                // reach the catch blocks below instead of the caller.
                return kezelok;
            }
            catch (DbUpdateException ex)
            {
                // Logs the inner exception's message when there is one, otherwise the exception's
                // own message. The empty list that follows means a failure looks the same to the
                // caller as having no matching staff.
                As.LogTableInsert("KezeloValaszt", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<KezeloQueryRec>();
            }
            catch (Exception ex)
            {
                As.LogTableInsert("KezeloValaszt", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<KezeloQueryRec>();
            }
        }
        /// <summary>
        /// Kezelő lista lekérdezése
        /// </summary>
        /// <returns>Kezelők listája</returns>
        public List<KezeloQueryRec> KezeloValaszto()
        {
            try
            {
                // Uses the same filter, ordering and record shape as KezeloValaszt. Only the
                // method name written to the log differs.
                var kezelok = db.KEZELO
                .Where(k => k.AKTIVKEZELO == "I" && k.KEZELOTIP == "O" && k.ELOJEGYZES == "I")
                .OrderBy(k => k.KEZELONEV)
                .Select(k => new 
                {
                    Id_kezelo = k.ID_KEZELO,
                    Kezelonev = k.KEZELONEV,
                    Belepokod = k.BELEPOKOD,
                    Kezelotip = k.KEZELOTIP
                 })
                .Select(t => new KezeloQueryRec(
                    t.Id_kezelo,
                    t.Kezelonev,
                    t.Belepokod,
                    t.Kezelotip
                 )).ToList();
                return kezelok;
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("KezeloValaszto", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<KezeloQueryRec>();
            }
            catch (Exception ex)
            {
                As.LogTableInsert("KezeloValaszto", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<KezeloQueryRec>();
            }
        }

        /// <summary>
        /// Egyseg lista
        /// </summary>
        public List<EgysegQueryRec> EgysegValaszto()
        {
            try
            {
                // A unit is kept when any Rendelesi_Nap row carries its ID_EGYSEG as EgysegId.
                // Because this is an existence test and not a join, a unit with several such rows
                // still appears once. No ordering is applied.
                var egysegek = db.EGYSEG.Where(e => db.Rendelesi_Nap.Any(rn => rn.EgysegId == e.ID_EGYSEG))
                .Select(e => new EgysegQueryRec
                 (
                    e.ID_EGYSEG,
                    e.EGYSEGNEV,
                    e.BELSOKOD,
                    e.RENDSZERTIPUS
                 )).ToList();

                 // If no unit has a Rendelesi_Nap row, this returns an empty list, the same result
                 // as the failure path.
                 return egysegek;
                }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("EgysegValaszto", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<EgysegQueryRec>();
            }
            catch (Exception ex)
            {
                As.LogTableInsert("EgysegValaszto", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<EgysegQueryRec>();
            }
        }
        /// <summary>
        /// Elojegyezheto Egyseg ListItem-re hozása
        /// </summary>
        public List<SelectListItem> GetEloEgysSelectItem()
        {
            List<SelectListItem> vissza;
            try
            {
                // Applies the same unit filter as EgysegValaszto. Each unit passes through
                // ElojegyezhetoEgyseg and then becomes a SelectListItem. Its Id_Egyseg, as a
                // string, becomes Value and its Nev becomes Text, so other fields are not carried
                // into the item.
                var egysegek = db.EGYSEG
                .Where(e => db.Rendelesi_Nap.Any(rn => rn.EgysegId == e.ID_EGYSEG))
                .Select(e => new ElojegyezhetoEgyseg(e.ID_EGYSEG, e.EGYSEGNEV, e.BELSOKOD))
                .Select(s => new SelectListItem
                {
                    Value = s.Id_Egyseg.ToString(),
                    Text = s.Nev
                })
                .ToList();

                // Copies the query result into a new list before returning it; the items are the
                // same objects.
                vissza = new List<SelectListItem>();
                vissza.AddRange(egysegek);
                return vissza;
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("GetEloEgysSelectItem", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<SelectListItem>();
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetEloEgysSelectItem", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<SelectListItem>();
            }
        }

        /// <summary>
        /// Elojegyezheto Egyseg listára hozása
        /// </summary>
        public List<ElojegyezhetoEgyseg> GetEloEgysSelect()
        {
            try
            {
                // Applies the same filter as GetEloEgysSelectItem but returns the
                // ElojegyezhetoEgyseg records directly, without converting them to list items.
                var vissza = db.EGYSEG
                .Where(e => db.Rendelesi_Nap.Any(rn => rn.EgysegId == e.ID_EGYSEG))
                .Select(e => new ElojegyezhetoEgyseg(e.ID_EGYSEG, e.EGYSEGNEV, e.BELSOKOD)).ToList();
                return vissza;
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("GetEloEgysSelect", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<ElojegyezhetoEgyseg>();
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetEloEgysSelect", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<ElojegyezhetoEgyseg>();
            }
        }
    }
}
