/*
 * Prepares the model for the MunkakorValaszt partial. The caller supplies the employee's list of
 * job rows, the employee id and the employee record. The component adds the employer list from the
 * service. The site and plant lists start empty, and the selected ids start at zero.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Elojegyzes.Bll;
using Elojegyzes.Models.Fesz;

namespace Elojegyzes.Web.ViewComponents
{
    public class MunkakorValasztViewComponent : ViewComponent
    {
        private readonly FESZService fe;

        public MunkakorValasztViewComponent(FESZService fe)
        {
            this.fe = fe;
        }
        /// <summary>
        /// Model for that partial. InvokeAsync does not set idmunkaado, idtelep, iduzem or
        /// idmunkakor, so they stay zero.
        /// </summary>
        public class MunkakorValaszt
        {
            [BindProperty]
            public List<MunkavallaloMunkakorokViewRec> MunkakorV { get; set; }
            [BindProperty]
            public List<MunkaadoRec> Munkaado { get; set; }
            [BindProperty]
            public List<FeszTelephelyRec> Telephely { get; set; }
            [BindProperty]
            public List<FeszUzemRec> Uzem { get; set; }
            [BindProperty]
            public decimal IdmunkavallaloV { get; set; }
            [BindProperty]
            public decimal idmunkaado { get; set; }
            [BindProperty]
            public decimal idtelep { get; set; }
            [BindProperty]
            public decimal iduzem { get; set; }
            [BindProperty]
            public decimal idmunkakor { get; set; }
            [BindProperty]
            public FeszMunkavallaloRec DolgozoV { get; set; }
        }

        public async Task<IViewComponentResult> InvokeAsync(List<MunkavallaloMunkakorokViewRec> munkakor, decimal munkas, FeszMunkavallaloRec dolg)
        {
            // Queries the service for employers on every invocation, passing "N". Telephely and
            // Uzem are new empty lists, so the view never receives null for them.
            var model = new MunkakorValaszt()
            {
                MunkakorV = munkakor,
                Munkaado = fe.GetMunkaado("N"),
                IdmunkavallaloV = munkas,
                DolgozoV = dolg,
                Telephely = new List<FeszTelephelyRec>(),
                Uzem = new List<FeszUzemRec>()
            };
            // Uses an explicit path under ViewComponents/FESZ instead of the default view lookup.
            return View("/ViewComponents/FESZ/MunkakorValaszt.cshtml", model);
        }
    }
}
