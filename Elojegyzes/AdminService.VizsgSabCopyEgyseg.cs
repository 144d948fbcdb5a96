/*
 * Lists the active rows of EGYSEG (RENDSZERTIPUS "E", AKTIVEGYSEG "I") through the shared db
 * context. One method turns them into dropdown items; the other keeps only those rows that have no
 * FE_VIZSGALAT_SABLON row for the given Id_Fe_V.
 */
using System.Collections.Generic;
using System.Linq;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace Elojegyzes
{
    public partial class AdminService
    {
        public List<SelectListItem> DD_VizsgSabEgyseg()
        {
            var la = new List<SelectListItem>();
            var eg = db.EGYSEG
            .Where(e => e.RENDSZERTIPUS == "E" && e.AKTIVEGYSEG == "I")
            .Select(e => new EgysegRec(e.ID_EGYSEG, e.EGYSEGNEV, e.BELSOKOD))
            .ToList();

            for (int i = 0; i < eg.Count; i++)
            {
                // The text joins code and name, e.g. BELSOKOD "K1" and EGYSEGNEV "Labor" give "K1
                // - Labor".
                la.Add(new SelectListItem()
                {
                    Value = eg[i].ID_EGYSEG.ToString(),
                    Text = $"{eg[i].BELSOKOD} - {eg[i].EGYSEGNEV}"
                });

            }

            return la;
        }

        public List<FeVSCopyRec> CopyEgysegList(decimal Id_Fe_V)
        {
            var list1 = db.EGYSEG.Where(e => e.RENDSZERTIPUS == "E" && e.AKTIVEGYSEG == "I").
                Select(e => new { e.ID_EGYSEG, e.EGYSEGNEV, e.BELSOKOD }).ToList();
            // The int cast runs in memory, after ToList has ended the database query.
            var eg = list1.Select(e => new { Id = (int)e.ID_EGYSEG, Nev = e.EGYSEGNEV, Kod = e.BELSOKOD }).ToList();
            List<FeVSCopyRec> list = new List<FeVSCopyRec>();
            foreach (var egyseg in eg)
            {
                // This runs one Any query per unit.
                bool letezik = db.FE_VIZSGALAT_SABLON.Any(s => s.ID_EGYSEG == egyseg.Id && s.ID_FE_V_SABLON == Id_Fe_V);
                if (!letezik)
                {
                    // letezik is always false here.
                    list.Add(new FeVSCopyRec(egyseg.Id, egyseg.Kod, egyseg.Nev, letezik));
                }
            }
            return list;
        }
    }
}
