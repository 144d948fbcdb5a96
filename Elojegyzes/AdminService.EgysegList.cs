/*
 * Builds the unit (EGYSEG) lists and dropdown options for the admin screens, reading the database
 * through the shared db context. The main list shows only rows whose AKTIVEGYSEG is "I", adds a
 * notification channel read from EGYSPARAM, and logs any error through LogTableInsert before
 * returning null. The filtered list first resolves the caller's origin in eesz_Origin_Tos and
 * returns null when it finds no match. The two dropdown builders return SelectListItem lists, one
 * read from a table and one fixed.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using LinqToDB;
using LinqToDB.Data;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.EntityFrameworkCore;
using System.Data.Common;

namespace Elojegyzes
{
    public partial class AdminService
    {
        #region EGYSEG kezelése


        public List<EgysegKarbListRec> EgysegList()
        {
            try
            {
                // Sorting by AKTIVEGYSEG has no effect after the filter, so rows come out by name.
                // Eeszt takes the largest Y1 parameter of the unit and falls back to the largest
                // Y2 when Y1 gives null. For example, with no Y1 row and a Y2 value "S", Eeszt is
                // "S".
                var qry = db.EGYSEG.Where(e => e.AKTIVEGYSEG == "I").OrderBy(e => e.AKTIVEGYSEG).ThenBy(e => e.EGYSEGNEV)
                          .Select(e => new
                          {
                              e.ID_EGYSEG,
                              e.BELSOKOD,
                              e.EGYSEGNEV,
                              e.AKTIVEGYSEG,
                              e.RENDSZERTIPUS,
                              e.JELENTOKOD,
                              e.KOTET,  
                              e.FI_HISTMINTA,
                              Eeszt = this.db.EGYSPARAM.Where(p => p.IF_EGYSEG == e.ID_EGYSEG && p.IF_PARAM == "Y1").Select(p => p.Egysparam).Max() ?? this.db.EGYSPARAM.Where(p => p.IF_EGYSEG == e.ID_EGYSEG && p.IF_PARAM == "Y2").Select(p => p.Egysparam).Max()
                          });
                // Turns the channel code into a display label: "I" is Internet, "S" is SMS, "M" is
                // Email, and any other value, null included, becomes "-".
                return qry.Select(t => new EgysegKarbListRec(
                    t.ID_EGYSEG,
                    t.BELSOKOD,
                    t.EGYSEGNEV,
                    t.AKTIVEGYSEG,
                    t.RENDSZERTIPUS,
                    t.JELENTOKOD,
                    t.KOTET,
                    t.FI_HISTMINTA,
                    t.Eeszt,
                    t.Eeszt == "I" ? "Internet" : t.Eeszt == "S" ? "SMS" : t.Eeszt == "M" ? "Email" : "-"
                )).ToList();
            }
            catch (DbUpdateException ex)
            {
                // The inner exception's message is logged when there is one, because it usually
                // holds the database error text.
                LogTableInsert("EgysegList", "select", ex.InnerException?.Message ?? ex.Message, this.GetKezelo());
            }
            catch (Exception ex)
            {
                LogTableInsert("EgysegList", "select", ex.InnerException?.Message ?? ex.Message, this.GetKezelo());
            }
            // Reached only after an exception, so callers get null instead of an empty list and
            // must check for it.
            return null;
        }
        public async Task<string> GetEgysegnevAsync(decimal egyseg)
        {
            // Although marked async, this runs synchronously. Max is used to pull the single name
            // for the given ID.
            return db.EGYSEG.Where(e => e.ID_EGYSEG == egyseg).Max(e => e.EGYSEGNEV);
         }
        /// <summary>
        /// Returns null when origin is null, eesz_Origin_Tos is null or no entry matches.
        /// SingleOrDefault throws if two entries share the origin.
        /// </summary>
        public async Task<List<EgysegKarbListRecJel>> EgysegListJel(decimal egyseg, string origin)
        {
            EeszTO eesz_to = null;
            if (origin != null && eesz_Origin_Tos != null)
                eesz_to = eesz_Origin_Tos.Where(p => p.origin == origin)?.SingleOrDefault();
            if (eesz_to == null)
                return null;
            // An egyseg of 0 selects every active unit. When Orszagos is true, units from any
            // institution are listed; otherwise only those whose IF_EESZTEGYSEG equals the
            // origin's ID_TMIH_INSTITUTE.
            var qry = db.EGYSEG.Where(e => e.AKTIVEGYSEG == "I" && (egyseg == 0 || e.ID_EGYSEG == egyseg) && (eesz_to.Orszagos == true || e.IF_EESZTEGYSEG == eesz_to.ID_TMIH_INSTITUTE)).OrderBy(e => e.AKTIVEGYSEG).ThenBy(e => e.EGYSEGNEV)
                      .Select(e => new
                      {
                          e.ID_EGYSEG,
                          e.BELSOKOD,
                          e.EGYSEGNEV,
                          e.AKTIVEGYSEG,
                          e.RENDSZERTIPUS,
                          e.JELENTOKOD,
                          e.KOTET,
                          e.FI_HISTMINTA,
                      });

            // The last three constructor arguments are always null, null and false here.
            return qry.Select(t => new EgysegKarbListRecJel(
                t.ID_EGYSEG,
                t.BELSOKOD,
                t.EGYSEGNEV,
                t.AKTIVEGYSEG,
                t.RENDSZERTIPUS,
                t.JELENTOKOD,
                t.KOTET,
                t.FI_HISTMINTA,
                null,
                null,
                false
            )).ToList();
        }
        public List<SelectListItem> DD_EgysegTipus()
        {
            var lst = new List<SelectListItem>();
            // Loads all unit types at once, then maps each to an option with its ID as value and
            // its name as text.
            var data = db._EGYSEGTIP.Select(t => new EgysegTipRec(t.ID_EGYSEGTIP, t.EGYSEGTIPNEV)).ToList();
            for (int i = 0; i < data.Count; i++)
            {
                lst.Add(new SelectListItem { Value = data[i].ID_EGYSEGTIP, Text = data[i].EGYSEGTIPNEV });
            }
            return lst;
        }
        public List<SelectListItem> DD_RendszTipus()
        {
            // The single-letter codes are the values stored for RENDSZERTIPUS. Only the labels go
            // through N.
            var lst = new List<SelectListItem>();
            lst.Add(new SelectListItem { Value = "F", Text = N("Fekvő") });
            lst.Add(new SelectListItem { Value = "J", Text = N("Járó") });
            lst.Add(new SelectListItem { Value = "L", Text = N("Labor") });
            lst.Add(new SelectListItem { Value = "R", Text = N("Röntgen") });
            lst.Add(new SelectListItem { Value = "U", Text = N("Ultrahang") });
            lst.Add(new SelectListItem { Value = "K", Text = N("Kartonozó") });
            lst.Add(new SelectListItem { Value = "X", Text = N("Külső") });
            lst.Add(new SelectListItem { Value = "V", Text = N("VIR") });
            lst.Add(new SelectListItem { Value = "E", Text = N("FESZ") });
            return lst;
        }
        #endregion
    }
}
