/*
 * Renders the examination partial for one employee and supplies dropdown lists of code values.
 * InvokeAsync fills only the employee, unit id and operator on a new model. The two list methods
 * read active rows of their code tables through the service's data access object and put a blank
 * entry first.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Elojegyzes.Bll;
using static Elojegyzes.Models.Model;
using Elojegyzes.Models.Fesz;
using Elojegyzes.Models;
using static Elojegyzes.Models.UserModel;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace Elojegyzes.Web.ViewComponents
{
    [BindProperties]
    public class FeszVizsgalatViewComponent : ViewComponent
    {
        private readonly SzotarService sService;
        private readonly FESZService fe;

        public FeszVizsgalatViewComponent(SzotarService sService, FESZService fe)
        {
            this.sService = sService;
            this.fe = fe;
        }
        /// <summary>
        /// View model for the examination partial; any property the caller does not set keeps its
        /// default, so the int ids stay zero.
        /// </summary>
        public class Vizsg
        {
            public FeszMunkavallaloRec Dolgozo { get; set; }
            public FeszVizsgalatClass Vizsgalat { get; set; }
            public HistoryClass History { get; set; }
            public int Id_egyseg { get; set; }
            public int Id_kezelo { get; set; }
            public int Id_beosztas { get; set; }
            public int Id_munkaado { get; set; }
            public int Id_uzem { get; set; }
            public KezeloFullRec KezeloFull { get; set; }
            /// <summary>
            /// Preset so the view receives an object rather than null: the first value is 0 and all
            /// the text values are empty strings.
            /// </summary>
            public FeszStatuszTextRec StatText { get; set; } = new FeszStatuszTextRec(0, "", "", "", "", "", "", "", "", "", "", "", "");

        }
        public async Task<IViewComponentResult> InvokeAsync(FeszMunkavallaloRec dolg, int egyseg, KezeloFullRec kezelo)
        {
            var model = new Vizsg()
            {
                Dolgozo = dolg,
                Id_egyseg = egyseg,
                KezeloFull = kezelo
            };
            // Uses an explicit path, so the view comes from Pages/Components rather than the
            // component's default view folder.
            return View("/Pages/Components/FeszVizsgalat.cshtml", model);
        }
        public List<SelectListItem> DD_DioptriaKozel()
        {
            List<SelectListItem> selist = new List<SelectListItem>();
            // Lists only rows whose ARCHIV column is 'N'. Each code becomes both the value and the
            // label of an item.
            List<FeszSzemRec> aa = fe.As.GetSqlList<FeszSzemRec>("SELECT FE_SZEM_KODTABLA_KOZEL.KOD FROM FE_SZEM_KODTABLA_KOZEL " +
                " WHERE dbo.FE_SZEM_KODTABLA_KOZEL.ARCHIV = 'N'");
            for (int i = 0; i < aa.Count; i++)
            {
                selist.Add(new SelectListItem { Value = aa[i].Kod, Text = aa[i].Kod });
            }
            // The single-space entry at index 0 gives the dropdown a blank first choice. When the
            // table returns no rows, it is the only item.
            selist.Insert(0, new SelectListItem { Value = " ", Text = " " });
            return selist;
        }
        public List<SelectListItem> DD_Dioptria()
        {
            List<SelectListItem> selist = new List<SelectListItem>();
            // Works like DD_DioptriaKozel but reads FE_SZEM_KODTABLA, with the same ARCHIV filter
            // and the same blank first entry.
            List<FeszSzemRec> aa = fe.As.GetSqlList<FeszSzemRec>("  SELECT FE_SZEM_KODTABLA.KOD FROM FE_SZEM_KODTABLA " +
                " WHERE FE_SZEM_KODTABLA.ARCHIV = 'N'   ");

            for (int i = 0; i < aa.Count; i++)
            {
                selist.Add(new SelectListItem { Value = aa[i].Kod, Text = aa[i].Kod });
            }
            selist.Insert(0, new SelectListItem { Value = " ", Text = " " });
            return selist;
        }
    }
}
