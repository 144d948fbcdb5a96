/*
 * Builds dropdown option lists for an admin UI from database tables, using the db context and the
 * N text lookup shared by the partial AdminService. Two methods list the active units linked to a
 * given handler id, either by unit name or prefixed with the unit's internal code. The other two
 * list non-archived code types and valid type-1 characteristic entries, each headed by a
 * placeholder option. Every query is materialized with ToList before it is mapped to
 * SelectListItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes;
using Elojegyzes.Models;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Elojegyzes.Models.Fesz;



namespace Elojegyzes
{
  public partial class AdminService
  {
    //****************DROPDOWN****************************

    public List<SelectListItem> DDkezegys(int Id)
    {


      // Joins handler-unit links to units and keeps only this handler's rows whose unit is active
      // ("I"); the unit id is cast to long for the option value.
      var q = from ek in db.EGYSKEZEL
              join e in db.EGYSEG on ek.IF_EGYSEG equals e.ID_EGYSEG
              where ek.IF_KEZELO == Id && e.AKTIVEGYSEG == "I"
              select new { Id_egyseg = (long)ek.IF_EGYSEG, EgysegNev = e.EGYSEGNEV };

      // ToList runs the query first, so building the strings with ToString and Replace happens in
      // memory.
      List<SelectListItem> d1 = q.ToList().Select(t => new SelectListItem
      {
        Value = t.Id_egyseg.ToString().Replace(",", "."),
        Text = t.EgysegNev
      }).ToList();
      // A blank first option is added only for two or more units, so a single unit stays the sole,
      // preselectable choice; no matches return an empty list.
      if (d1.Count > 1)
        d1.Insert(0, new SelectListItem() { Value = "", Text = "" });
      return d1;
    }

    public List<SelectListItem> DDkezegysWithKod(int Id)
    {


      var q = from ek in db.EGYSKEZEL
              join e in db.EGYSEG on ek.IF_EGYSEG equals e.ID_EGYSEG
              where ek.IF_KEZELO == Id && e.AKTIVEGYSEG == "I"
              select new { Id_egyseg = (long)ek.IF_EGYSEG, EgysegNev = e.EGYSEGNEV, Belsokod = e.BELSOKOD };

      List<SelectListItem> d1 = q
        .ToList()
        .Select(t => new SelectListItem
      {
        Value = t.Id_egyseg.ToString().Replace(",","."),
        Text = t.Belsokod + " - " + t.EgysegNev
      }).ToList();
      if (d1.Count > 1)
        d1.Insert(0, new SelectListItem() { Value = "", Text = "" });
      // The blank option still comes first after sorting because an empty string orders before any
      // text, e.g. "B2 - X", "A1 - Y" becomes "", "A1 - Y", "B2 - X".
      d1 = d1.OrderBy(t => t.Text).ToList();
      return d1;
    }

    public List<SelectListItem> DDazkod()
    {
      var dd = new List<SelectListItem>();
      List<AzKodRec> joga = db._AZ_TIP
        .Where(t => t.ARCHIV == "N")
        .Select(t => new AzKodRec(t.AZ_KOD, t.MEGNEVEZES)).ToList();
      for(int i = 0; i < joga.Count; i++)
      {
        dd.Add(new SelectListItem() { Value = joga[i].AZ_KOD.ToString(), Text = joga[i].MEGNEVEZES });
      }
      // The placeholder is always inserted, even when no codes match, with an empty value and the
      // localized "ures_adat" text.
      dd.Insert(0, new SelectListItem() { Value = "", Text = N("ures_adat")});

      return dd;
    }

    public List<SelectListItem> DDv_jelleg_tip()
    {
      var dd = new List<SelectListItem>();
      List<Fe_v_jelleg_tip> joga = db.FE_V_JELLEG_TIP
        .Where(t => t.ERVENYES == "I" && t.tipus == "1")
        .Select(t => new Fe_v_jelleg_tip
        {
          KOD = t.KOD,
          NEV = t.NEV,
          ERVENYES = t.ERVENYES
        })
        .ToList();
      for (int i = 0; i < joga.Count; i++)
      {
        dd.Add(new SelectListItem() { Value = joga[i].KOD.ToString().Replace(",","."), Text = joga[i].NEV });
      }
      // Unlike the other lists, this placeholder carries the value "00" instead of an empty
      // string.
      dd.Insert(0, new SelectListItem() { Value = "00", Text = N("ures_adat") });

      return dd;
    }
  }
}
