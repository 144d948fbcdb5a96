/*
 * Serves the prescription-writing page: every POST handler first checks the "ReceptPage" right
 * through fe.As.GetJogok, then reads the form values bound into this model, queries ReceptService
 * for drugs, ICD codes, EU points or saved prescriptions, and answers with a partial view or JSON
 * for the page's script to insert. OnGet sets the patient and event ids, either from plain numbers
 * or from keyed strings decoded through fe.As. Nothing is kept on the model between requests; only
 * the session carries shared state: "kezelofull" for the logged-in operator and "egyseg" and
 * "egysegnev" for the unit. The usual path is search form, drug table, drug info or selection,
 * dosage form, then save, with a side chain for expert opinions (Szakv) and for Magi
 * prescriptions.
 */
using Elojegyzes.Bll;
using Elojegyzes.Data;
using Elojegyzes.Models;
using Elojegyzes.Models.Fesz;
using static Elojegyzes.Models.Model;
using static Elojegyzes.Models.UserModel;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using System.Text.Json;

namespace Elojegyzes.Web.Pages.FESZ.Recept
{
    /// <summary>
    /// BindProperties fills every public property from the posted form, but only on POST requests,
    /// so OnGet receives its ids as handler parameters instead.
    /// </summary>
    [BindProperties]
    public class ReceptModel : PageModel
    {
        /// <summary>
        /// Injected per request; fe also exposes As, which supplies the permission check, the
        /// decoding key and the value decoding used below.
        /// </summary>
        private readonly FESZService fe;
        private readonly ElojegyzesService ee;
        private readonly ReceptService re;
        private readonly EloDbContext db;
        public ICollection<Puphax_PrescriptionDrugDto> GyogyszLista_ { get; set; } = null!;

        public FeszMunkavallaloRec Dolgozo { get; set; }
        public GetNumberTwoRec getNumberTwoRec { get; set; } = null!;
        public GetNNNSRec getNNNSRec { get; set; } = null!;
        public int Id_egyseg { get; set; }
        public decimal CurrentPatientId { get; set; }
        public bool IsHelyettesith { get; set; }
        public bool IsTamCsoport { get; set; }
        public Puphax_PrescriptionDrugDto SelectedDrug { get; set; } = null!;
        public HelyetthetoGyogysz HelyettesithList { get; set; } = null!;
        public HelyetthetoGyogysz TamcsoportList { get; set; } = null!;

        /// <summary>
        /// Set only by OnGet for the page markup; POST handlers take patient and event ids from
        /// their own bound records instead.
        /// </summary>
        public decimal Id_Beteg { get; set; }

        public decimal Id_Esem { get; set; }
        public GyKeresCriteria Criteria { get; set; } = null!;
        public GyValaszt gyValaszt { get; set; } = null!;
        public GyInfoPop gyInfoPop { get; set; } = null!;
        public List<Prescription_ICDDto> BnoList { get; set; } = null!;
        public List<Puphax_EUPontokDto> EupontList { get; set; } = null!;
        public Szakvelemeny Szakvelemeny { get; set; } = null!;
        public ReceptSaveRecord saveRecord { get; set; } = null!;
        public KezeloFullRec GetKezeloFullRec { get; set; } = null!;
        public GyValasztSzakv GyValasztSzakv { get; set; } = null!;
        public SzakvelMentes SzakvelMentes { get; set; } = null!;
        public GetStringRec Szoveg { get; set; } = null!;
        public GetStringThreeRec GetStringThreeRec { get; set; } = null!;
        public IdClass idClass { get; set; } = null!;
        public RecNyomtRec recNyomtRec { get; set; } = null!;
        public MagiReceptRec magiRec { get; set; } = null!;

        public ReceptModel(FESZService fe, ElojegyzesService ee, ReceptService re, EloDbContext db)
        {
            this.fe = fe;
            this.ee = ee;
            this.re = re;
            this.db = db;
        }

        /// <summary>
        /// A POST without a handler name does no work and re-renders the page with whatever was
        /// bound.
        /// </summary>
        public void OnPost()
        {
        }
        public IActionResult OnGet(decimal beteg, decimal esemeny, string beteg_, string esemeny_)
        {
            // Every handler repeats this check because each AJAX post is a separate request; a
            // false result sends the browser to the index page instead of returning page content.
            if (!fe.As.GetJogok(new[] { "ReceptPage" }, true))
            {
                return RedirectToPage("/Index");
            }
            Id_Beteg = beteg;
            Id_Esem = esemeny;
            // Each keyed string, when present, overrides the matching numeric argument; for
            // example beteg=5 with a non-empty beteg_ replaces 5 with the decoded value, while
            // Id_Esem keeps esemeny if esemeny_ is empty.
            if (!string.IsNullOrEmpty(beteg_) || !string.IsNullOrEmpty(esemeny_))
            {
                // The key is fetched once and used for both decodings.
                string Key1 = fe.As.GetKey();
                if (!string.IsNullOrEmpty(beteg_))
                {
                    Id_Beteg = (int)fe.As.GetValue(beteg_, Key1);
                }
                if (!string.IsNullOrEmpty(esemeny_))
                {
                    Id_Esem = (int)fe.As.GetValue(esemeny_, Key1);
                }
            }
            return Page();
        }

        /// <summary>
        /// Returns a blank search form: every filter starts empty and only the version date is
        /// filled in.
        /// </summary>
        public IActionResult OnPostKereso()
        {
            var searchCriteria = new Gykeres(
            "",
            "",
            "",
            DateTime.Now,
            "",
            ""
            );

            searchCriteria.ATCFraction = "";
            searchCriteria.DrugFraction = "";
            searchCriteria.Pretence = "";
            searchCriteria.PublicMedicine = "";
            searchCriteria.IsAvailable = "";
            // DateTime.Parse uses the current culture and throws if the service's version string
            // is not a parsable date.
            searchCriteria.VersionOfPuphax = DateTime.Parse(re.GetVersionOfPuphax());

            return Partial("~/Pages/FESZ/Recept/_GyogyszKereso.cshtml", searchCriteria);
        }

        public IActionResult OnPostGyogyszLista()
        {
            if (!fe.As.GetJogok(new[] { "ReceptPage" }, true))
            {
                return RedirectToPage("/Index");
            }

            // Both flags default to true, so any code other than "I", "N" or "M" (an empty one,
            // for example) still filters to medicines and available items; "I" gives true, "N"
            // false, and "M" null, which passes no filter for that field.
            bool? isMedicine = true;
            bool? isAvailable = true;
            string pret = "";

            switch (Criteria.PublicMedicine)
            {
                case "I":
                    {
                        isMedicine = true;
                        break;
                    }
                case "N":
                    {
                        isMedicine = false;
                        break;
                    }
                case "M":
                    {
                        isMedicine = null;
                        break;
                    }
            }
            switch (Criteria.IsAvailable)
            {
                case "I":
                    {
                        isAvailable = true;
                        break;
                    }
                case "N":
                    {
                        isAvailable = false;
                        break;
                    }
                case "M":
                    {
                        isAvailable = null;
                        break;
                    }
            }
            // "M" becomes null so the pretence is not filtered; any other value, including an
            // empty string, is passed through unchanged.
            if (Criteria.Pretence == "M")
            {
                pret = null;
            }
            else
            {
                pret = Criteria.Pretence;
            }

            // PageSize int.MaxValue with page 1 returns every match in a single page, sorted by
            // OEP_NEV in ascending order.
            PrescriptionDrugCriteriaDto controljGyogyszLista = new()
            {
                DrugFraction = Criteria.DrugFraction,
                ATCFraction = Criteria.ATCFraction,
                Pretence = pret,
                PublicMedicine = isMedicine,
                IsAvailable = isAvailable,
                SortingBy = "OEP_NEV",
                PageSize = int.MaxValue,
                PageNumber = 1,
                IsSortingDescending = false
            };
            var conjegyz = re.GetPrescriptionDrugs(controljGyogyszLista).ToList();

            return Partial("~/Pages/FESZ/Recept/_GyogyszTabla.cshtml", (conjegyz));
        }

        public IActionResult OnPostGetHelyettesith()
        {
            if (!fe.As.GetJogok(new[] { "ReceptPage" }, true))
            {
                return RedirectToPage("/Index");
            }

            // Ertek1 carries the EgyendId and must be an integer string, or int.Parse throws;
            // Ertek2 is only the display name of the chosen drug.
            int egyendatm = int.Parse(GetStringThreeRec.Ertek1);
            HelyettesithList.ValasztottGyNeve = GetStringThreeRec.Ertek2;

            // Lists drugs with the same EgyendId as the chosen one, further narrowed by the
            // DrugTTT fraction posted in gyInfoPop.
            HelyettesithList.GyLista = re.GetPrescriptionDrugs(new PrescriptionDrugCriteriaDto
            {
                DrugFraction = gyInfoPop.DrugTTT,
                EgyendId = egyendatm,
                SortingBy = "OEP_NEV",
                PageSize = int.MaxValue,
                PageNumber = 1,
                IsSortingDescending = false
            }).ToList();

            return Partial("~/Pages/FESZ/Recept/_GyogyszHelyetthList.cshtml", HelyettesithList);
        }

        public IActionResult OnPostGetTamCsoport()
        {
            if (!fe.As.GetJogok(new[] { "ReceptPage" }, true))
            {
                return RedirectToPage("/Index");
            }

            // Here the three values mean FixId, Kategoria and display name; both numbers must
            // parse as integers.
            int fixidatm = int.Parse(GetStringThreeRec.Ertek1);
            int kategatm = int.Parse(GetStringThreeRec.Ertek2);
            TamcsoportList.ValasztottGyNeve = GetStringThreeRec.Ertek3;

            TamcsoportList.GyLista = re.GetPrescriptionDrugs(new PrescriptionDrugCriteriaDto
            {
                DrugFraction = gyInfoPop.DrugTTT,
                FixId = fixidatm,
                Kategoria = kategatm,
                SortingBy = "OEP_NEV",
                PageSize = int.MaxValue,
                PageNumber = 1,
                IsSortingDescending = false
            }).ToList();

            return Partial("~/Pages/FESZ/Recept/_GyogyszTamcsopList.cshtml", TamcsoportList);
        }


        /// <summary>
        /// Caches one drug per TTT in the session as JSON under "Drug_" plus the TTT. When nothing
        /// matches, JsonSerializer writes the text "null", which is non-empty, so later calls
        /// return null from the cache without querying again.
        /// </summary>
        private Puphax_PrescriptionDrugDto GetCachedDrug(string drugTTT)
        {
            var cacheKey = $"Drug_{drugTTT}";
            var cachedData = HttpContext.Session.GetString(cacheKey);
            if (!string.IsNullOrEmpty(cachedData))
            {
                return JsonSerializer.Deserialize<Puphax_PrescriptionDrugDto>(cachedData);
            }
            var drug = re.GetPrescriptionDrugs(new PrescriptionDrugCriteriaDto { DrugFraction = drugTTT })
                                .FirstOrDefault();

            var serializedDrug = JsonSerializer.Serialize(drug);
            HttpContext.Session.SetString(cacheKey, serializedDrug);
            return drug;

        }
        /// <summary>
        /// Returns the drug matching both the TTT fraction and DrugId as JSON; with no match
        /// FirstOrDefault gives null, which is sent as JSON null.
        /// </summary>
        public JsonResult OnPostGyogyszerAdatok()
        {
            if (!fe.As.GetJogok(new[] { "ReceptPage" }, true))
            {
                // The fixed string is the only non-object reply here, so the calling script must
                // check for it before treating the result as a drug.
                return new JsonResult("a1s2d3"); // Json hibanyomon jelz vissza
            }

            SelectedDrug = re.GetPrescriptionDrugs(new PrescriptionDrugCriteriaDto
            {
                DrugFraction = gyInfoPop.DrugTTT,
                DrugId = gyInfoPop.DrugId
            })
            .FirstOrDefault();

            return new JsonResult(SelectedDrug);
        }

        /// <summary>
        /// Works on the drug object posted back by the client, not on a fresh query.
        /// </summary>
        public IActionResult OnPostKivalasztottGyogyszerInfo()
        {
            if (!fe.As.GetJogok(new[] { "ReceptPage" }, true))
            {
                return RedirectToPage("/Index");
            }

            // Each percentage becomes display text: a value of 80 shows as "80 %" and a missing
            // value as "-".
            SelectedDrug.NORM_SZAZ_st = SelectedDrug.NORM_SZAZ.HasValue ? SelectedDrug.NORM_SZAZ.ToString() + " %" : "-";
            SelectedDrug.EUEM_SZAZ_st = SelectedDrug.EUEM_SZAZ.HasValue ? SelectedDrug.EUEM_SZAZ.ToString() + " %" : "-";
            SelectedDrug.EUKIEM_SZAZ_st = SelectedDrug.EUKIEM_SZAZ.HasValue ? SelectedDrug.EUKIEM_SZAZ.ToString() + " %" : "-";
            // The popup flag tells the partial whether it is rendered as an info view.
            SelectedDrug.IsInfoView = gyInfoPop.popup;

            return Partial("~/Pages/FESZ/Recept/_GyogyszInfo.cshtml", SelectedDrug);

        }

        /// <summary>
        /// Opens the dosage form for the posted drug with defaults: issue, validity start and
        /// supplied period all today, validity end today plus 90 days, one per day and a quantity
        /// of one.
        /// </summary>
        public IActionResult OnPostKivalasztottGyogyszer()
        {
            if (!fe.As.GetJogok(new[] { "ReceptPage" }, true))
            {
                return RedirectToPage("/Index");
            }

            // EgysegId reads the session unit with .Value, so the "egyseg" session entry must
            // already be set; SzakvelLetrehozhato asks the service whether an expert opinion can
            // be created for this TTT.
            ReceptAdagolasClass recept = new ReceptAdagolasClass
            {
                ValasztottGyogysz = SelectedDrug,
                KiallitasDatum = DateTime.Today.Date,
                KivlthKezdDatum = DateTime.Today.Date,
                KivlthVegeDatum = DateTime.Today.AddDays(90).Date,
                EllatottKezd = DateTime.Today.Date,
                EllatottVege = DateTime.Today.Date,
                SzakvelemenyDatum = null,
                IgazolvanyErvDatum = null,
                IgazolvanyErvDatumVege = null,
                Napiszam = 1,
                FelirtMennyiseg = 1,
                EsemenyId = GyValasztSzakv.EsemId,
                BetegId = GyValasztSzakv.BetegId,
                EgysegId = HttpContext.Session.GetInt32("egyseg").Value,
                SzakvelLetrehozhato = re.IsPatientAdviceCreatableByTTT(GyValasztSzakv.DrugTTT),
            };

            return Partial("~/Pages/FESZ/Recept/_GyogyszAdagol.cshtml", recept);

        }

        /// <summary>
        /// Both this handler and the next are keyed by gyValaszt.DrugTTT; one lists the drug's ICD
        /// codes, the other its EU points.
        /// </summary>
        public IActionResult OnPostGyogyszBno()
        {
            if (!fe.As.GetJogok(new[] { "ReceptPage" }, true))
            {
                return RedirectToPage("/Index");
            }

            BnoList = re.SearchICDsToEUScore(gyValaszt.DrugTTT).ToList();

            return Partial("~/Pages/FESZ/Recept/_GyogyszBno.cshtml", BnoList);
        }

        public IActionResult OnPostGyogyszEupontok()
        {
            if (!fe.As.GetJogok(new[] { "ReceptPage" }, true))
            {
                return RedirectToPage("/Index");
            }

            EupontList = re.SearchEUPoints(gyValaszt.DrugTTT).ToList();

            return Partial("~/Pages/FESZ/Recept/_GyogyszEupontok.cshtml", EupontList);
        }

        public JsonResult OnPostSaveRecept()
        {
            if (!fe.As.GetJogok(new[] { "ReceptPage" }, true))
            {
                return new JsonResult("a1s2d3"); // Json hibanyomon jelz vissza
            }

            // The operator record must be in the session under "kezelofull"; its ID_KEZELO is
            // passed to the save as the prescribing operator.
            GetKezeloFullRec = HttpContext.Session.Get<KezeloFullRec>("kezelofull");
            decimal Id_Kezelo = GetKezeloFullRec.ID_KEZELO;
            var retval = re.SaveRecept(this.saveRecord, Id_Kezelo);
            // A null result is turned into an empty string so the JSON wrapper always carries a
            // string.
            if (retval == null) { retval = ""; }
            return new JsonResult(new HandlerResult<string>(retval));
        }

        /// <summary>
        /// Runs the same EU point query as OnPostGyogyszEupontok but renders it as the indication
        /// picker used when creating an expert opinion.
        /// </summary>
        public IActionResult OnPostEuIndSelectSzakv()
        {
            if (!fe.As.GetJogok(new[] { "ReceptPage" }, true))
            {
                return RedirectToPage("/Index");
            }

            EupontList = re.SearchEUPoints(this.gyValaszt.DrugTTT).ToList();
            return Partial("~/Pages/FESZ/Recept/_GyogyszIndikacioValaszt.cshtml", EupontList);

        }

        /// <summary>
        /// Pre-fills a new expert opinion from the session operator, the first drug matching the
        /// TTT and that drug's EU points.
        /// </summary>
        public IActionResult OnPostSzakvLetrehoz()
        {
            if (!fe.As.GetJogok(new[] { "ReceptPage" }, true))
            {
                return RedirectToPage("/Index");
            }

            GetKezeloFullRec = HttpContext.Session.Get<KezeloFullRec>("kezelofull");
            string kezeloneve_ = GetKezeloFullRec.KEZELONEV;


            string pecset_ = GetKezeloFullRec.BELEPOKOD;

            // The first match is dereferenced below, so the TTT must match at least one drug.
            SelectedDrug = re.GetPrescriptionDrugs(new PrescriptionDrugCriteriaDto
            {
                DrugFraction = GyValasztSzakv.DrugTTT
            })
            .FirstOrDefault();

            EupontList = re.SearchEUPoints(GyValasztSzakv.DrugTTT).ToList();

            // With several EU points the user has to pick one, so only the flag is set; with
            // exactly one, its support rate, point number and id are copied in, and the rate must
            // be non-null; with none, these fields keep their posted values.
            if (EupontList.Count > 1)
            {
                Szakvelemeny.TobbIndikaciosPont = true;
            }
            else if (EupontList.Count == 1)
            {
                Szakvelemeny.TamMertek = EupontList[0].TamogatasMerteke.Value;
                Szakvelemeny.EuIndPontSorsz = EupontList[0].Pontszam;
                Szakvelemeny.EupontId = EupontList[0].ID;
                Szakvelemeny.TobbIndikaciosPont = false;
            }

            Szakvelemeny.Kezelo = kezeloneve_;
            Szakvelemeny.SzakorvPecsetszam = pecset_;
            Szakvelemeny.Egyseg = HttpContext.Session.GetString("egysegnev");
            Szakvelemeny.SzakvelemenyKiallitasDatum = DateTime.Today.Date;
            Szakvelemeny.ErvenyessegKezd = DateTime.Today.Date;
            // The opinion is valid for seven days: from today to today plus seven.
            Szakvelemeny.ErvenyessegVege = DateTime.Today.AddDays(7).Date;
            // Shown as the TTT and the drug name joined by " - ".
            Szakvelemeny.Gyogyszer = SelectedDrug.OEP_TTT + " - " + SelectedDrug.OEP_NEV;
            Szakvelemeny.Hatoanyag = SelectedDrug.HATOANYAG;
            Szakvelemeny.ATC = SelectedDrug.OEP_ATC;
            Szakvelemeny.BeviteliMod = SelectedDrug.ADAGMOD;
            Szakvelemeny.ValasztottGyogysz = SelectedDrug;
            // The journal number is looked up by the event id; dosage and BNO come straight from
            // the posted form.
            Szakvelemeny.NaploSzam = re.GetNaploszam(GyValasztSzakv.EsemId);
            Szakvelemeny.JavNapiAdag = GyValasztSzakv.Adagol;
            Szakvelemeny.BNO = GyValasztSzakv.BNO;
            Szakvelemeny.Id_egyseg = HttpContext.Session.GetInt32("egyseg").Value;

            return Partial("~/Pages/FESZ/Recept/_SzakorvLetrehoz.cshtml", Szakvelemeny);

        }

        /// <summary>
        /// Builds the BNO list for the opinion form, where Sajat = 1 marks codes already used in
        /// the operator's earlier opinions for this event and patient.
        /// </summary>
        public IActionResult OnPostBnoSzakvhoz()
        {
            if (!fe.As.GetJogok(new[] { "ReceptPage" }, true))
            {
                return RedirectToPage("/Index");
            }

            string BNOcode_ = "";
            int multi = 0;
            //SURAL-DIAG MEGSZEDNI KORABBI SZAKVELEMENY BNO KÓDOKAT
            GetKezeloFullRec = HttpContext.Session.Get<KezeloFullRec>("kezelofull");
            decimal CurrentContactPersonSchemaId = GetKezeloFullRec.ID_KEZELO;
            var BnoList = re.SearchICDsToEUScore(GyValasztSzakv.DrugTTT).ToList(); //ICD lista
            List<Prescription_ICDDto_Sajat> BnoList_ = new List<Prescription_ICDDto_Sajat>();
            // The drug's EU-score ICD codes are copied first, all unmarked.
            if (BnoList.Count > 0)
            {
                foreach (var item in BnoList)
                {
                    BnoList_.Add(new Prescription_ICDDto_Sajat { Id = item.Id, Code = item.Code, Name = item.Name, Sajat = 0 });
                }
            }

            var korabbiSzakv = fe.GetDiagnozisSzakv(GyValasztSzakv.EsemId, GyValasztSzakv.BetegId, CurrentContactPersonSchemaId);
            foreach (var item in korabbiSzakv)
            {
                // Marks only the first list entry whose code contains the trimmed earlier code;
                // containment is a substring test, so "E11" would also match "E11.9" if that came
                // first.
                multi = BnoList_.FindIndex(t => t.Code.Contains(item.Bnokod.Trim()));
                if (multi > -1) { BnoList_[multi].Sajat = 1; }
                // When the drug has no EU-score ICD codes, the earlier diagnoses themselves form
                // the list, each added already marked.
                if (BnoList.Count == 0)
                {
                    BnoList_.Add(new Prescription_ICDDto_Sajat { Id = (int)item.Diagkod, Code = item.Bnokod, Name = item.Latin, Sajat = 1 });
                }
            }


            return Partial("~/Pages/FESZ/Recept/_SzakvBno.cshtml", BnoList_);
        }

        public JsonResult OnPostSaveSzakvelemeny()
        {
            if (!fe.As.GetJogok(new[] { "ReceptPage" }, true))
            {
                return new JsonResult("a1s2d3"); // Json hibanyomon jelz vissza
            }

            GetKezeloFullRec = HttpContext.Session.Get<KezeloFullRec>("kezelofull");
            decimal Id_Kezelo = GetKezeloFullRec.ID_KEZELO;
            // The unit id comes from the session and must be present; it is saved together with
            // the operator id and the posted opinion.
            int id_ossz = HttpContext.Session.GetInt32("egyseg").Value;
            var retval = re.SaveSzakvelemeny(this.SzakvelMentes, Id_Kezelo, id_ossz);
            if (retval == null) { retval = ""; }
            return new JsonResult(new HandlerResult<string>(retval));
        }

        public JsonResult OnPostSzakvOrvosPecset()
        {
            if (!fe.As.GetJogok(new[] { "ReceptPage" }, true))
            {
                return new JsonResult("a1s2d3"); // Json hibanyomon jelz vissza
            }
            // Finds an active operator (AKTIVKEZELO "I") whose name equals the posted text exactly
            // and returns their BELEPOKOD as the stamp number; no match gives an empty string, and
            // with duplicate names the database order decides which one is returned.
            var gympars = db.KEZELO.Where(k => k.KEZELONEV == Szoveg.Ertek && k.AKTIVKEZELO == "I").Select(k => k.BELEPOKOD).FirstOrDefault();
            var gympars_ = gympars;
            if (gympars_ == null) { gympars_ = ""; }

            return new JsonResult(new HandlerResult<string>(gympars_));

        }

        public IActionResult OnPostRecNyomtatas()
        {
            if (!fe.As.GetJogok(new[] { "ReceptPage" }, true))
            {
                return RedirectToPage("/Index");
            }

            GetKezeloFullRec = HttpContext.Session.Get<KezeloFullRec>("kezelofull");
            string kezeloneve_ = GetKezeloFullRec.KEZELONEV;
            // Print data is gathered for the posted patient, unit and gyfelid values together with
            // the session operator's id.
            List<ReceptDoksiClass> nyov = re.ReceptNyomtAdat(this.recNyomtRec.beteg, this.recNyomtRec.egyseg, this.recNyomtRec.gyfelid, GetKezeloFullRec.ID_KEZELO);

            // A "#" is stored in the session under "Notification" before the print view is
            // returned.
            HttpContext.Session.SetString("Notification", "#");

            return Partial("~/Pages/Admin/NyomtatvanySzerk/_PrintView.cshtml", nyov);
        }

        public IActionResult OnPostReceptek()
        {
            if (!fe.As.GetJogok(new[] { "ReceptPage" }, true))
            {
                return RedirectToPage("/Index");
            }

            KorabbiReceptClass kr = new KorabbiReceptClass();
            // Ertek2 is the patient id, used both for the query and for the view model; Ertek1
            // sets the history value, and both must be non-null.
            kr.korabbiReceptekRecs = re.GetKorabbiReceptek(getNumberTwoRec.Ertek2.Value);
            kr.history = getNumberTwoRec.Ertek1.Value;

            kr.beteg = getNumberTwoRec.Ertek2.Value;

            return Partial("~/Pages/FESZ/Recept/_KorabbiReceptekTabla.cshtml", kr);
        }

        public IActionResult OnPostReceptUjraFelir()
        {
            if (!fe.As.GetJogok(new[] { "ReceptPage" }, true))
            {
                return RedirectToPage("/Index");
            }

            // Loads an earlier prescription into the same dosage partial that
            // OnPostKivalasztottGyogyszer uses, so both paths feed one form; the first three
            // values must be non-null.
            ReceptAdagolasClass recept = re.LoadReceptByPrev(getNNNSRec.Ertek1.Value, getNNNSRec.Ertek2.Value, getNNNSRec.Ertek3.Value, getNNNSRec.Ertek4, this.SelectedDrug);
            return Partial("~/Pages/FESZ/Recept/_GyogyszAdagol.cshtml", recept);
        }

        public IActionResult OnPostMagiRecept()
        {
            if (!fe.As.GetJogok(new[] { "ReceptPage" }, true))
            {
                return RedirectToPage("/Index");
            }

            // A new Magi prescription starts from zero ids and empty strings; this local record,
            // not the bound property, is what the partial receives.
            MagiReceptRec magiRec = new MagiReceptRec(0, "", 0, "", "");
            return Partial("~/Pages/FESZ/Recept/_MagiEdit.cshtml", magiRec);
        }

        public async Task<IActionResult> OnPostMagiReceptUpd()
        {
            if (!fe.As.GetJogok(new[] { "ReceptPage" }, true))
            {
                return RedirectToPage("/Index");
            }

            // The ! only silences the nullability warning, and the decimal cast throws if no id
            // was posted.
            MagiReceptRec magiRec = await re.GetMagiReceptUpd((decimal)this.idClass.Id!);
            return Partial("~/Pages/FESZ/Recept/_MagiEdit.cshtml", magiRec);
        }

        public JsonResult OnPostSaveMag()
        {
            if (!fe.As.GetJogok(new[] { "ReceptPage" }, true))
            {
                return new JsonResult("a1s2d3"); // Json hibanyomon jelz vissza
            }

            GetKezeloFullRec = HttpContext.Session.Get<KezeloFullRec>("kezelofull");
            decimal Id_Kezelo = GetKezeloFullRec.ID_KEZELO;
            // Saves the bound magiRec with the session operator's id; unlike the other saves, the
            // result is wrapped in PrescriptionResult and passed on without replacing null.
            var retval = re.SaveMagi(this.magiRec, Id_Kezelo);
            return new JsonResult(new PrescriptionResult<string>(retval));

        }
    }
}
