/*
 * Prepares a blank new event for one worker. It builds a FeszNewHistory with preset flags,
 * timestamps and the current user's id, and a FeszNewHistVizsgalat linked to the worker and user.
 * It then combines these with the main examinations from FESZService and the caller's job list,
 * unit and user record into a NewEse model for a fixed view.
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
    public class FeszNewEsemenyViewComponent : ViewComponent
    {
        private readonly SzotarService sService;
        private readonly FESZService fe;
        public FeszNewEsemenyViewComponent(SzotarService sService, FESZService fe)
        {
            this.sService = sService;
            this.fe = fe;
        }


        public FeszNewHistVizsgalat NewVizsg { get; set; }

		public FeszNewHistory NewHist { get; set; }

		public async Task<IViewComponentResult> InvokeAsync(FeszMunkavallaloRec dolg, List<MunkavallaloMunkakorokViewRec> munkakor, int egyseg, KezeloFullRec kezelo)
        {

			// kezelo and dolg must not be null, because their ID fields are read below. A null
			// value throws NullReferenceException.
			NewHist = new FeszNewHistory();

			NewHist.HISTLEZARVA = "N";
			NewHist.HISTTIPUS = "E";
			// MODDATUM and ERKEZESIDO each read DateTime.Now separately. Both hold local server
			// time and can differ by a few ticks.
			NewHist.MODDATUM   = DateTime.Now;
			NewHist.ERKEZESIDO= DateTime.Now;
			
			NewHist.FI_FELVIVO= kezelo.ID_KEZELO;
			NewHist.FI_MODOSITO= kezelo.ID_KEZELO;
			NewHist.FI_KEZELO= kezelo.ID_KEZELO;
			NewHist.FI_EGYSEG = egyseg;


			NewVizsg = new FeszNewHistVizsgalat();
			NewVizsg.Fi_munkavallalo = dolg.ID_MUNKAVALLALO;
			NewVizsg.Fi_kezelo = kezelo.ID_KEZELO;


			// GetFoVizsgalatok runs on every invocation. Id_kezelo, Id_beosztas, Id_munkaado and
			// Id_uzem are not set here and stay 0.
			var b = new NewEse { Dolgozo = dolg, Fovizsgalatok = fe.GetFoVizsgalatok(), Munkakorok = munkakor, Id_egyseg = egyseg, KezeloFull = kezelo , NewHist = NewHist, NewVizsg = NewVizsg };

            return View("/Pages/Components/NewEsemeny.cshtml", b);
        }

        public class NewEse
        {
            public FeszMunkavallaloRec Dolgozo { get; set; }
            public List<FoVizsgalatok> Fovizsgalatok { get; set; }
            public List<MunkavallaloMunkakorokViewRec> Munkakorok { get; set; }
            public FeszNewHistVizsgalat NewVizsg { get; set; }
			public FeszNewHistory NewHist { get; set; }

			public int Id_egyseg { get; set; }
            public int Id_kezelo { get; set; }
            public int Id_beosztas { get; set; }
            public int Id_munkaado { get; set; }
            public int Id_uzem { get; set; }
            public KezeloFullRec KezeloFull { get; set; }

        }
    }
}
