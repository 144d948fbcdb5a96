/*
 * Wraps the worker record from the caller into a KotelezoVizsgalatok model and renders it with a
 * fixed Razor view. The component loads no examination data itself.
 */
using Microsoft.AspNetCore.Mvc;
using System.ComponentModel.DataAnnotations;
using Elojegyzes.Bll;
using Elojegyzes.Data;
using static Elojegyzes.Models.Model;
using static Elojegyzes.Models.UserModel;
using System.Threading.Tasks;
using Elojegyzes.Models.Fesz;
using Elojegyzes.Models.Beteg;

namespace Elojegyzes.Web.ViewComponents

{
    [BindProperties]
    public class KotelezoVizsgalatokViewComponent : ViewComponent
    {
        private readonly FESZService fe;

        public KotelezoVizsgalatokViewComponent(FESZService fe)
        {
            this.fe = fe;
        }


        public async Task<IViewComponentResult> InvokeAsync(FeszMunkavallaloRec dolgozo)
        {
            // Only Dolgozo is set. Id_munkavallalo, IdKotVizsg and Recno1 stay 0, and both lists
            // and every string field stay null, so no examination rows reach the view from here.
            var b = new KotelezoVizsgalatok { Dolgozo = dolgozo };

            return View("/Pages/Components/KotelezoVizsgalatok.cshtml", b);
        }

        /// <summary>
        /// Dates are held as strings, and ids are a mix of decimal and string types. Any parsing or
        /// comparison of them is left to whatever fills or reads this model.
        /// </summary>
        public class KotelezoVizsgalatok
        {
            public FeszMunkavallaloRec Dolgozo { get; set; }
            public decimal Id_munkavallalo { get; set; }
            public List<DolgozoKotVizsgalatok> DolgozoKotVizsgalatok { get; set; }
            public List<DolgozoKotVizsgSave> dolgozoKotVizsgSave { get; set; }

            public string Jel { get; set; }
            public string Nev { get; set; }
            public string Nap { get; set; }
            public decimal IdKotVizsg { get; set; }
            public string Kod { get; set; }
            public string kov_Datum { get; set; }
            public string VizsgNev { get; set; }
            public string Id_kot_vizsg { get; set; }
            public string Elvegz_Datum { get; set; }
            public string Fi_kezelo { get; set; }
            public string Fi_kod { get; set; }
            public int Recno1 {  get; set; }
        }
    }
}
