/*
 * Serves the prescription page for one patient and event. Every handler first checks the
 * "GysePage" right through fe.As.GetJogok. If the check fails, handlers redirect to /Index and
 * JSON handlers return a fixed string. Most handlers answer AJAX posts: they take posted form
 * values from the bound properties, look up drug data in re by a TTT code and return a partial
 * view built from the result. Patient and event ids enter through OnGet and come back on later
 * posts inside GyValasztSzakv. The session supplies the unit ("egyseg", "egysegnev") and the
 * logged-in user record ("kezelofull").
 */
using Elojegyzes.Bll;
using Elojegyzes.Models;
using static Elojegyzes.Models.UserModel;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Newtonsoft.Json;
using static Elojegyzes.Models.GYSEGombText;

namespace Elojegyzes.Web.Pages.BRITERIO.Recept
{
    /// <summary>
    /// Binds every public property below from the request on each POST (GET is not bound by
    /// default), which is how handlers receive Criteria, gyInfoPop, GyValasztSzakv, getString and
    /// the rest without parameters.
    /// </summary>
    [BindProperties]
    public class GYSEModel(BRITERIOService fe, ElojegyzesService ee, ReceptService re) : PageModel
    {
        private readonly BRITERIOService fe = fe;
        private readonly ElojegyzesService ee = ee;
        private readonly ReceptService re = re;
        public ICollection<Models.Puphax_PrescriptionDrugDto> GyogyszLista_ { get; set; }
        public Models.Briterio.BriterioMunkavallaloRec dolgozo { get; set; }
        public int Id_egyseg { get; set; }
        public decimal CurrentPatientId { get; set; }
        public bool IsHelyettesith { get; set; }
        public bool IsTamCsoport { get; set; }
        public Models.Puphax_PrescriptionDrugDto SelectedDrug { get; set; }
        public decimal Id_Beteg { get; set; }
        public decimal Id_Esem { get; set; }
        public GYSESaveRecord KeszGYSEk { get; set; }
        public GyKeresCriteria Criteria {  get; set; }
        public GyValaszt gyValaszt {  get; set; }
        public GYSEGombText gombText {  get; set; }
        public GyInfoPop gyInfoPop { get; set; }
        public List<Prescription_ICDDto> BnoList { get; set; }
        public List<Puphax_EUPontokDto> EupontList { get; set; }
        public Szakvelemeny Szakvelemeny { get; set; }
        public ReceptSaveRecord saveRecord { get; set; }
        public KezeloFullRec GetKezeloFullRec { get; set; }
        public GyValasztSzakv GyValasztSzakv { get; set; }
        public SzakvelMentes SzakvelMentes { get; set; }
        public GYSESaveRecord gyseSave { get; set; }
        public GetStringRec getString { get; set; }
        public List<LifespanAgeDto> lifespanAgeDto { get; set; }

        /// <summary>
        /// Posted by the client and passed unchanged to the error-list partial in
        /// OnPostReceptHibak.
        /// </summary>
        public List<string> ReceptHibak { get; set; }

        /// <summary>
        /// A post without a handler name binds the properties and renders the page with no other
        /// work.
        /// </summary>
        public void OnPost()
        {
        }
        /// <summary>
        /// Keeps the patient and event ids from the query string so the rendered page can send them
        /// back with its later posts.
        /// </summary>
        public IActionResult OnGet(decimal beteg, decimal esemeny)
        {
            if (!fe.As.GetJogok(["GysePage"], true))
            {
                return RedirectToPage("/Index");
            }
            Id_Beteg = beteg;
            Id_Esem = esemeny;
            return Page();
        }
        public IActionResult OnPostBigSzovegInp()
        {
            if (!fe.As.GetJogok(["GysePage"], true))
            {
                return RedirectToPage("/Index");
            }
            // The partial receives gombText exactly as it was posted, so the client decides what
            // the large text input shows.
            return Partial("~/Pages/BRITERIO/Recept/_SzovegNagyInput.cshtml", gombText);
        }
        public IActionResult OnPostKereso()
        {
            if (!fe.As.GetJogok(["GysePage"], true))
            {
                return RedirectToPage("/Index");
            };
            // Builds an empty search form: every filter is blank and only VersionOfPuphax is
            // filled. That value comes from re.GetVersionOfPuphax, parsed with DateTime.Parse
            // under the current culture, so an unparsable string throws before any partial is
            // returned.
            var sm = new Gykeres("", "", "", DateTime.Now, "", "")
            {
                ATCFraction = "",
                DrugFraction = "",
                Pretence = "",
                PublicMedicine = "",
                IsAvailable = "",
                VersionOfPuphax = DateTime.Parse(re.GetVersionOfPuphax()),
            };
            return Partial("~/Pages/BRITERIO/Recept/_GyogyszKereso.cshtml", sm);
        }
        public IActionResult OnPostGyogyszLista()
        {
            if (!fe.As.GetJogok(["GysePage"], true))
            {
                return RedirectToPage("/Index");
            }
            // Both filters default to true, so any code other than "I", "N" or "M" (including
            // null) searches for public and available drugs. "M" maps to null, which sends no
            // preference for that filter.
            bool? IsPublic_ = true;
            bool? IsAvailable_ = true;
            string Pretence_ = "";
            switch (Criteria.PublicMedicine)
            {
                case "I":
                    IsPublic_ = true;
                    break;
                case "N":
                    IsPublic_ = false;
                    break;
                case "M":
                    IsPublic_ = null;
                    break;
            }
            switch (Criteria.IsAvailable)
            {
                case "I":
                    IsAvailable_ = true;
                    break;
                case "N":
                    IsAvailable_ = false;
                    break;
                case "M":
                    IsAvailable_ = null;
                    break;
            }
            // Only "M" clears the pretence filter; any other value, including an empty string, is
            // passed through unchanged.
            if (Criteria.Pretence == "M")
            {
               Pretence_ = null;
            }
            else
            {
                Pretence_ = Criteria.Pretence;

            }
            // A page size of int.MaxValue on page 1 returns the whole match set in one page,
            // sorted ascending by OEP_NEV.
            var criteria = new PrescriptionDrugCriteriaDto
            {
                DrugFraction = Criteria.DrugFraction,
                ATCFraction = Criteria.ATCFraction,
                Pretence = Pretence_,
                PublicMedicine = IsPublic_,
                IsAvailable = IsAvailable_,
                SortingBy = "OEP_NEV",
                PageSize = int.MaxValue,
                PageNumber = 1,
                IsSortingDescending = false,
            };
            IsTamCsoport = true;
            IsHelyettesith = true;
            var gyogyszer = re.GetPrescriptionGYSE(criteria).ToList();
            return Partial("~/Pages/BRITERIO/Recept/_GyogyszTabla.cshtml", gyogyszer);
        }
        public IActionResult OnPostKivalasztottGyogyszerInfo()
        {
            if (!fe.As.GetJogok(["GysePage"], true))
            {
                return RedirectToPage("/Index");
            }

            // Looks the drug up by its TTT code alone and uses the first match.
            var criteria = new PrescriptionDrugCriteriaDto
            {
                DrugFraction = gyInfoPop.DrugTTT,
            };

            SelectedDrug = re.GetPrescriptionGYSE(criteria).FirstOrDefault();
            // Each percentage is shown as the first four characters of its current-culture text
            // plus " %". For example, 55.00 becomes "55.0 %" (or "55,0 %" with a comma separator).
            // A missing value shows "-".
            SelectedDrug.NORM_SZAZ_st = SelectedDrug.NORM_SZAZ.HasValue
                    ? SelectedDrug.NORM_SZAZ.ToString().Substring(0, 4) + " %"
                    : "-";
            SelectedDrug.EUEM_SZAZ_st = SelectedDrug.EUEM_SZAZ.HasValue
                    ? SelectedDrug.EUEM_SZAZ.ToString().Substring(0, 4) + " %"
                    : "-";
            SelectedDrug.EUKIEM_SZAZ_st = SelectedDrug.EUKIEM_SZAZ.HasValue
                    ? SelectedDrug.EUKIEM_SZAZ.ToString().Substring(0, 4) + " %"
                    : "-";
            // Copies the posted popup flag so the partial can tell whether it is shown as an info
            // view.
            SelectedDrug.IsInfoView = gyInfoPop.popup;
            return Partial("~/Pages/BRITERIO/Recept/_GyogyszInfo.cshtml", SelectedDrug);
        }
        public IActionResult OnPostKivalasztottGyogyszer()
        {
            if (!fe.As.GetJogok(["GysePage"], true))
            {
                return RedirectToPage("/Index");
            }
            var criteria = new PrescriptionDrugCriteriaDto
            {
                DrugFraction = GyValasztSzakv.DrugTTT,
            };
            SelectedDrug = re.GetPrescriptionGYSE(criteria).FirstOrDefault();
            // The lifespan rows for the chosen TTT are serialized to a JSON string, because the
            // dosing model carries them as text.
            lifespanAgeDto = re.GetLifeSpanByTTT(GyValasztSzakv.DrugTTT).ToList();
            string lifespan = JsonConvert.SerializeObject(lifespanAgeDto);
            // Loads the patient record with mode "B"; OnPostBetegInformacio uses the same call
            // with "C".
            dolgozo = fe.Munkas((int)GyValasztSzakv.BetegId, "B");
            // Every date starts at today except the dispensing end, which is 90 days later;
            // quantity and wear time start at 1. EgysegId needs the "egyseg" session key, because
            // casting a null int? to decimal throws InvalidOperationException.
            GYSEAdagolasClass gyseAdagolasClass = new GYSEAdagolasClass
            {
                Dolgozo = dolgozo,
                LifespanAgeDto = lifespan,
                ValasztottGyogysz = SelectedDrug,
                KiallitasDatum = DateTime.Today.Date,
                KivlthKezdDatum = DateTime.Today.Date,
                KivlthVegeDatum = DateTime.Today.AddDays(90).Date,
                EsemenyId = GyValasztSzakv.EsemId,
                EllatottKezd = DateTime.Today.Date,
                EllatottVege = DateTime.Today.Date,
                BetegId = GyValasztSzakv.BetegId,
                SzakvelemenyDatum = DateTime.Today.Date,
                IgazolvanyErvDatum = DateTime.Today.Date,
                IgazolvanyErvDatumVege = DateTime.Today.Date,
                EgysegId = (decimal)HttpContext.Session.GetInt32("egyseg"),
                FelirtMennyiseg = 1,
                KihordIdo = 1
            };
            return Partial("~/Pages/BRITERIO/Recept/_GYSEAdagol.cshtml", gyseAdagolasClass);
        }
        public IActionResult OnPostBetegInformacio()
        {
            if (!fe.As.GetJogok(["GysePage"], true))
            {
                return RedirectToPage("/Index");
            }
            dolgozo = fe.Munkas((int)GyValasztSzakv.BetegId, "C");
            return Partial("~/Pages/BRITERIO/Recept/_BetegInfo.cshtml", dolgozo);
        }
        public IActionResult OnPostTobbTermRecepthez()
        {
            if (!fe.As.GetJogok(["GysePage"], true))
            {
                return RedirectToPage("/Index");
            }
            string list = getString.Ertek;
            // Ertek holds JSON objects joined by commas without brackets. Wrapping them turns
            // "{...},{...}" into "[{...},{...}]", so one object or many deserialize into a list.
            List<GYSESaveRecord> gyselist = JsonConvert.DeserializeObject<List<GYSESaveRecord>>("[" + list + "]");
            return Partial("~/Pages/BRITERIO/Recept/_GYSEtermlista.cshtml", gyselist);
        }
        public JsonResult OnPostSaveGYSE()
        {
            if (!fe.As.GetJogok(["GysePage"], true))
            {
                // Returns a fixed string instead of a redirect, because the caller of this handler
                // reads JSON.
                return new JsonResult("a1s2d3");
            }
            string list = getString.Ertek;
            List<GYSESaveRecord> gyselist = JsonConvert.DeserializeObject<List<GYSESaveRecord>>("[" + list + "]");
            // The logged-in user record stored under "kezelofull" supplies the id recorded as the
            // saving user; the handler needs that record to be in the session.
            GetKezeloFullRec = HttpContext.Session.Get<KezeloFullRec>("kezelofull");
            decimal kezeloid = GetKezeloFullRec.ID_KEZELO;
            // A null id from SaveGYSE becomes an empty string, so the client always receives an
            // object with a gyseid field.
            string gyseid = re.SaveGYSE(gyselist, kezeloid)??"";
            return new JsonResult(new { gyseid });
        }
        public IActionResult OnPostListabolAdag()
        {
            if (!fe.As.GetJogok(["GysePage"], true))
            {
                return RedirectToPage("/Index");
            }
            string list = getString.Ertek;
            // Strips the "GYSESaveRecord " prefix so that only the bare JSON object is left to
            // deserialize.
            string valami = list.Replace("GYSESaveRecord ", string.Empty);
            GYSESaveRecord gyseAdagol = JsonConvert.DeserializeObject<GYSESaveRecord>(valami);
            var criteria = new PrescriptionDrugCriteriaDto
            {
                // The list item comes back as JSON written by Newtonsoft (decimal 401002 as 401002.0): the TTT code is its whole number.
                DrugFraction = gyseAdagol.OEP_TTT.Value.ToString("0"),
            };
            SelectedDrug = re.GetPrescriptionGYSE(criteria).FirstOrDefault();
            // Rebuilds the dosing form from a saved list item. Dates reset to today, and the other
            // entered fields are copied from the item. Unlike OnPostKivalasztottGyogyszer, no
            // patient record or lifespan data is set. KihordIdo, Gyakorisag1 and Gyakorisag2 use
            // .Value, so the item must carry them.
            GYSEAdagolasClass gyseAdagolasClass = new GYSEAdagolasClass
            {
                ValasztottGyogysz = SelectedDrug,
                KiallitasDatum = DateTime.Today.Date,
                KivlthKezdDatum = DateTime.Today.Date,
                KivlthVegeDatum = DateTime.Today.AddDays(90).Date,
                EsemenyId = GyValasztSzakv.EsemId,
                EllatottKezd = DateTime.Today.Date,
                EllatottVege = DateTime.Today.Date,
                BetegId = GyValasztSzakv.BetegId,
                SzakvelemenyDatum = DateTime.Today.Date,
                IgazolvanyErvDatum = DateTime.Today.Date,
                IgazolvanyErvDatumVege = DateTime.Today.Date,
                EgysegId = (decimal)HttpContext.Session.GetInt32("egyseg"),
                FelirtMennyiseg = (int)gyseAdagol.FelirtMennyiseg,
                KihordIdo = gyseAdagol.KihordIdo.Value,
                BnoKod = gyseAdagol.BnoKod,
                Jogcim = gyseAdagol.Jogcim,
                VenyirasTipus = gyseAdagol.VenyirasTipus,
                FelhasznUtasitas = gyseAdagol.FelhasznUtasitas,
                Gyakorisag1 = gyseAdagol.Gyakorisag1.Value,
                Gyakorisag2 = gyseAdagol.Gyakorisag2.Value,
                Helyettesitheto = gyseAdagol.Helyettesitheto,
                EgyediMeret = gyseAdagol.EgyediMeret,
                GyseMeret = gyseAdagol.GyseMeret,
                Oldalisag = gyseAdagol.Oldalisag,
                NeakEll = gyseAdagol.NeakEll,
                TestTajek = gyseAdagol.TestTajek,
                UtasitBeteg = gyseAdagol.UtasitBeteg,
                UtasitKiado = gyseAdagol.UtasitKiado,
                TobbletIndok = gyseAdagol.TobbletIndok,
                AllapotValt = gyseAdagol.AllapotValt,
                MeretValt = gyseAdagol.MeretValt,
            };
            return Partial("~/Pages/BRITERIO/Recept/_GYSEAdagol.cshtml", gyseAdagolasClass);
        }
        //ORVOS
        public IActionResult OnPostSzakvLetrehoz()
        {
            if (!fe.As.GetJogok(["GysePage"], true))
            {
                return RedirectToPage("/Index");
            }
            // The logged-in user's KEZELONEV and BELEPOKOD are written into the opinion as the
            // specialist's name and stamp number.
            GetKezeloFullRec = HttpContext.Session.Get<KezeloFullRec>("kezelofull");
            string kezelonev = GetKezeloFullRec.KEZELONEV;
            string pecsetszam = GetKezeloFullRec.BELEPOKOD;
            var criteria = new PrescriptionDrugCriteriaDto
            {
                DrugFraction = GyValasztSzakv.DrugTTT,
            };
            SelectedDrug = re.GetPrescriptionGYSE(criteria).FirstOrDefault();
            //EUPONT
            EupontList = re.SearchEUPoints(GyValasztSzakv.DrugTTT).ToList();
            // With several EU points only the multi-indication flag is set and the user picks one
            // later. With exactly one, its support level, number and id are copied. With none, the
            // posted Szakvelemeny values are left as they came.
            if (EupontList.Count > 1)
            {
                Szakvelemeny.TobbIndikaciosPont = true;
            }else if (EupontList.Count == 1)
            {
                Szakvelemeny.TamMertek = EupontList[0].TamogatasMerteke.Value;
                Szakvelemeny.EuIndPontSorsz = EupontList[0].Pontszam;
                Szakvelemeny.EupontId = EupontList[0].ID;
                Szakvelemeny.TobbIndikaciosPont = false;
            }
            Szakvelemeny.Kezelo = kezelonev;
            Szakvelemeny.SzakorvPecsetszam = pecsetszam;
            Szakvelemeny.Egyseg = HttpContext.Session.GetString("egysegnev");
            Szakvelemeny.SzakvelemenyKiallitasDatum = DateTime.Today.Date;
            Szakvelemeny.ErvenyessegKezd = DateTime.Today.Date;
            // The opinion is valid from today for 7 days.
            Szakvelemeny.ErvenyessegVege = DateTime.Today.AddDays(7).Date;
            // Shows the drug as its TTT code and name joined by " - ".
            Szakvelemeny.Gyogyszer = SelectedDrug.OEP_TTT + " - " + SelectedDrug.OEP_NEV;
            Szakvelemeny.Hatoanyag = SelectedDrug.HATOANYAG;
            Szakvelemeny.ATC = SelectedDrug.OEP_ATC;
            Szakvelemeny.BeviteliMod = SelectedDrug.ADAGMOD;
            Szakvelemeny.ValasztottGyogysz = SelectedDrug;
            Szakvelemeny.NaploSzam = re.GetNaploszam(GyValasztSzakv.EsemId);
            return Partial("~/Pages/BRITERIO/Recept/_SzakorvLetrehoz.cshtml", Szakvelemeny);
        }
        public IActionResult OnPostBnoSzakvhoz()
        {
            if (!fe.As.GetJogok(["GysePage"], true))
            {
                return RedirectToPage("/Index");
            }
            int indika = 0;
            GetKezeloFullRec = HttpContext.Session.Get<KezeloFullRec>("kezelofull");
            decimal kezeloid = GetKezeloFullRec.ID_KEZELO;

            // Starts from the ICD codes linked to the drug, each marked Sajat 0. The loop below
            // then marks those that match the patient's recorded diagnoses for this event and
            // user.
            var bnolistMain = re.SearchICDsToEUScore(GyValasztSzakv.DrugTTT).ToList();
            List<Prescription_ICDDto_Sajat> prescriptionICDDtos = new List<Prescription_ICDDto_Sajat>();
            if (bnolistMain.Count > 0)
            {
                foreach (var item in bnolistMain)
                {
                    prescriptionICDDtos.Add(new Prescription_ICDDto_Sajat
                    {
                        Id = item.Id,
                        Code = item.Code,
                        Name = item.Name,
                        Sajat = 0,
                    });
                }
            }
            var bnodb = fe.GetDiagnozisSzakv(GyValasztSzakv.EsemId, GyValasztSzakv.BetegId, kezeloid);
            foreach (DiagnozisKorabbiRec item in bnodb)
            {
                // FindIndex returns only the first listed code that contains the trimmed recorded
                // code, so a shorter code such as "E11" marks a longer listed one such as "E1190";
                // -1 means no match.
                indika = prescriptionICDDtos.FindIndex(t => t.Code.Contains(item.Bnokod.Trim()));
                if (indika > -1 )
                {
                    prescriptionICDDtos[indika].Sajat = 1;
                }
                // When the drug has no linked codes, the patient's own diagnoses become the list
                // instead, each marked Sajat 1, with Diagkod cast to int as the id.
                if (bnolistMain.Count == 0)
                {
                    prescriptionICDDtos.Add(new Prescription_ICDDto_Sajat
                    {
                        Id = (int)item.Diagkod,
                        Code = item.Bnokod,
                        Name = item.Latin,
                        Sajat = 1,
                    });
                }

            }
            return Partial("~/Pages/BRITERIO/Recept/_SzakvBno.cshtml", prescriptionICDDtos);
        }
        public JsonResult OnPostSaveSzakvelemeny()
        {
            if (!fe.As.GetJogok(["GysePage"], true))
            {
                return new JsonResult("a1s2d3");
            }
            GetKezeloFullRec = HttpContext.Session.Get<KezeloFullRec>("kezelofull");
            decimal kezeloid = GetKezeloFullRec.ID_KEZELO;
            // SzakvelMentes is saved with the current user's id and the session unit. .Value needs
            // "egyseg" in the session, and a null result is returned as an empty string.
            string gyseid = re.SaveSzakvelemeny(SzakvelMentes,kezeloid,HttpContext.Session.GetInt32("egyseg").Value)??"";
            return new JsonResult(new { gyseid });
        }
        public IActionResult OnPostReceptHibak()
        {
            if (!fe.As.GetJogok(["GysePage"], true))
            {
                return RedirectToPage("/Index");
            }
            // Passes the posted error texts straight to the partial, so an empty or missing list
            // renders whatever the partial shows for it.
            return Partial("~/Pages/BRITERIO/Recept/_ReceptHibak.cshtml", ReceptHibak);
        }

    }
}
