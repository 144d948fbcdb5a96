/*
 * Forwards an employee's list of job rows, the employee id and the employee record into the
 * Munkakorok partial under ViewComponents/FESZ. The injected service is stored, but no data is
 * fetched here.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Elojegyzes.Bll;
using System.Collections.Generic;
using Elojegyzes.Models.Fesz;

namespace Elojegyzes.Web.ViewComponents
{
    public class MunkakorokViewComponent : ViewComponent
    {
        private readonly FESZService fe;

        public MunkakorokViewComponent(FESZService fe)
        {
            this.fe = fe;
        }
        /// <summary>
        /// Model for that partial. InvokeAsync does not set Idbeosztas or Iduzem, so they stay
        /// zero.
        /// </summary>
        public class Munkakorok
        {
            [BindProperty]
            public List<MunkavallaloMunkakorokViewRec> Munkakor { get; set; }
            [BindProperty]
            public decimal Idmunkavallalo { get; set; }
            [BindProperty]
            public FeszMunkavallaloRec Dolgozo { get; set; }

            [BindProperty]
            public int Idbeosztas { get; set; }
            [BindProperty]
            public int Iduzem { get; set; }
        }

        /// <summary>
        /// Arguments are stored unchanged; munkas becomes Idmunkavallalo.
        /// </summary>
        public async Task<IViewComponentResult> InvokeAsync(List<MunkavallaloMunkakorokViewRec> munkakor, decimal munkas, FeszMunkavallaloRec dolg)
        {
            var model = new Munkakorok()
            {
                Munkakor = munkakor,
                Idmunkavallalo = munkas,
                Dolgozo = dolg
            };
            return View("/ViewComponents/FESZ/Munkakorok.cshtml", model);
        }
    }
}
