/*
 * Builds printable output for many screens. Most actions set page margins through Setmargins,
 * gather data from the injected services or the database into ViewData or into an HTML or byte
 * payload, and return a ViewPdfController. That result receives this controller, a view or mode
 * id, the payload, an optional table name and record id, and the margins. GetPdfNyomtatvany has
 * the most branches: it resolves the form, loads stored content as Base64 bytes or HTML, and
 * either returns the result or, when the PdfOnlySave cookie is set, runs it in save mode and
 * answers with JSON. Many actions cast the session values "idkezelo" or "egyseg" to decimal, so
 * those keys must exist or the cast throws.
 */
using Elojegyzes.AsyncServices;
using Elojegyzes.Bll;
using Elojegyzes.Data;
using Elojegyzes.Models;
using Elojegyzes.Models.Fesz;
using Elojegyzes.Models.Lists;
using static Elojegyzes.Models.Model;
using static Elojegyzes.Models.ProformaModels;
using Elojegyzes_new.Bll;
using static Elojegyzes.Models.UserModel;
using Microsoft.AspNetCore.Mvc;
using System.Text.Json;


namespace Elojegyzes.Web.Controllers
{

    /// <summary>
    /// BindProperties applies model binding to public properties, which includes GetKezeloFullRec;
    /// SzakvelemenyPrint overwrites it from session before reading it.
    /// </summary>
    [BindProperties]
    public class PdfController : Controller
    {

        /// <summary>
        /// fe serves most lookups, and its As member carries the form, preview, HTML conversion,
        /// document and raw SQL helpers used below.
        /// </summary>
        private readonly FESZService fe;
        private readonly ElojegyzesService es;
        /// <summary>
        /// db is queried directly only for the Forms label lookup and the FI_BETEG lookups on
        /// FE_MUNKAVALLALO.
        /// </summary>
        private readonly EloDbContext db;
        /// <summary>
        /// ks feeds the two external referral lists and SzakvelemenyPrint.
        /// </summary>
        private readonly KimutatasService ks;
        private readonly ProformaServices pr;
        /// <summary>
        /// listAsync is awaited only by the two Kartonozott reports, and diagns only by the
        /// laboratory and RTG request sheets.
        /// </summary>
        private readonly ListsService listAsync;
        private readonly DiagnosticService diagns;
        /// <summary>
        /// All seven dependencies come from the DI container; TanitaPrint receives an extra service
        /// per action through FromServices.
        /// </summary>
        public PdfController(FESZService fe, ElojegyzesService es, EloDbContext db, KimutatasService ks, ProformaServices pr,
            ListsService listAsync, DiagnosticService diagns)
        {
            this.fe = fe;
            this.es = es;
            this.db = db;
            this.ks = ks;
            this.pr = pr;
            this.listAsync = listAsync;
            this.diagns = diagns;
        }

        /// <summary>
        /// Margins is per-request state; each action that uses it replaces it through Setmargins
        /// before handing it to ViewPdfController, so its initial value is only a placeholder.
        /// </summary>
        public FormsMargins Margins = new FormsMargins();

        public KezeloFullRec GetKezeloFullRec { get; set; }

        /// <summary>
        /// Resolves the form and its margins, loads the stored content adatId points to, and picks
        /// print or save mode from the cookies and arguments.
        /// </summary>
        [HttpPost]
        public async Task<IActionResult> GetPdfNyomtatvany(string id, int adatId, string formsId, string megnev = null, int? top = null, string table = null, int? tableId = null, byte[] pdfcontent = null)
        {
            // The session must hold "egyseg": casting a missing int? to decimal throws
            // InvalidOperationException.
            decimal egyseg = (decimal)HttpContext.Session.GetInt32("egyseg");
            // A leading asterisk marks formsId as a form label, not an id. For example, "*ABC"
            // looks up label "ABC" in the session's egyseg, still valid after now and not
            // archived. Any number of matches returns only the first id, and no match yields the
            // default value. An empty formsId makes Substring throw.
            if (formsId.Substring(0, 1) == "*")
            {
                formsId = (from f in db.Forms
                           where f.LABEL == formsId.Substring(1) && f.FI_EGYSEG == (decimal?)egyseg && f.ERVENYES > DateTime.Now && f.ARCHIV == "N"
                           select f.ID_FORMS).FirstOrDefault().ToString();
            }

            // int.Parse throws if the resolved id is not numeric text.
            FormsWithNyomtTipus formsWithNyomtTipus = fe.As.GetFormsbyId(int.Parse(formsId));

            // Without a form record, only the top margin can be chosen: a positive top wins, and
            // null or non-positive top falls back to 100. For example, top = 40 gives 40/20/15/15
            // on a 210×297 portrait page.
            if (formsWithNyomtTipus == null)
            {
                if (top > 0)
                    Margins = Setmargins(top, 20, 15, 15, 210, 297, "portrait");
                else
                    Margins = Setmargins(100, 20, 15, 15, 210, 297, "portrait");
            }
            else
            {
                // The form record stores margins and paper size as strings, so an empty or
                // non-numeric field makes int.Parse throw.
                Margins = Setmargins(int.Parse(formsWithNyomtTipus.Mt), int.Parse(formsWithNyomtTipus.Mb), int.Parse(formsWithNyomtTipus.ML), int.Parse(formsWithNyomtTipus.MR), int.Parse(formsWithNyomtTipus.PaperW), int.Parse(formsWithNyomtTipus.PaperH), formsWithNyomtTipus.Oriont);
            }


            string stringdata = "";
            stringdata = fe.As.PreviewLoad(adatId);

            // The "**pdf**" marker means the stored text is Base64 PDF bytes. It is decoded into
            // pdfcontent, and stringdata is cleared so only the bytes travel on. Invalid Base64
            // throws FormatException.
            if (megnev == "**pdf**")
            {
                pdfcontent = Convert.FromBase64String(stringdata);
                stringdata = null;
            }
            else
            {
                // Any other megnev value means the stored text is converted to HTML for rendering.
                stringdata = fe.As.StringToHtml(stringdata);
            }




            string tableName = null;        // SQL Server tábla neve
            string tableIdString = null;    // SQL ID stringként
            string PdfSave = "";



            // An explicit table argument wins; otherwise the SaveTableName cookie is used, and
            // tableName stays null when that cookie is absent.
            if (table == null || table == "")
                Request.Cookies.TryGetValue("SaveTableName", out tableName);
            else
                tableName = table;



            // A null or zero tableId falls back to the Idhistory cookie, so an id of 0 can never
            // be passed explicitly.
            if (tableId == null || tableId == 0)
                Request.Cookies.TryGetValue("Idhistory", out tableIdString);
            else
                tableIdString = tableId.ToString();


            // Only a present, non-empty PdfOnlySave cookie switches to save mode; an empty cookie
            // value leaves PdfSave as "" and keeps print mode.
            if (Request.Cookies.TryGetValue("PdfOnlySave", out string savenotprint))
                PdfSave = savenotprint;

            if (PdfSave == "")
            {

                // The record id stays 0 when no id was found; a non-numeric Idhistory cookie makes
                // int.Parse throw here, outside any catch.
                int? id_int = 0;
                if (tableIdString != null)
                    id_int = int.Parse(tableIdString);

                // Byte content, whether passed in or decoded above, replaces the view id with the
                // "pdf" mode; a null table name is passed on as "".
                if (pdfcontent != null) //pdf
                    return new ViewPdfController(this, "pdf", false, stringdata, tableName ?? "", id_int, pdfcontent, Margins, megnev);
                else
                    return new ViewPdfController(this, id, false, stringdata, tableName ?? "", id_int, null, Margins, megnev);

            }
            else
            {
                // Save mode needs a table name; without one the reply is a JSON false with an
                // empty message.
                if (tableName is not null) //Ha mentés csak akkor mentünk
                {
                    try
                    {
                        string idvar = id;
                        string tablevar = tableName;
                        int? id_int = 0;
                        // A missing record id reaches int.Parse as null and throws, which the
                        // catch below turns into a 500 reply.
                        id_int = int.Parse(tableIdString);

                        // SaveToDb and DontSendResponse are set, and the result is executed here
                        // in this controller's context rather than returned. Its work therefore
                        // finishes before the JSON reply below is written. pdfcontent is not
                        // forwarded in this branch.
                        ViewPdfController pdfresult = new(this, idvar, true, stringdata, tablevar, id_int, null, Margins, megnev)
                        { SaveToDb = true, DontSendResponse = true };
                        await pdfresult.ExecuteResultAsync(this.ControllerContext);

                        return new JsonResult(new SuccessResult<bool, string>(true, ""));
                    }
                    catch (Exception ex)
                    {
                        // Any failure while building or executing the result is reported as JSON
                        // false with the exception message and status 500.
                        return new JsonResult(new SuccessResult<bool, string>(false, ex.Message))
                        {
                            StatusCode = 500
                        };
                    }
                }
                else
                    return new JsonResult(new SuccessResult<bool, string>(false, ""));
            }

        }

        /// <summary>
        /// Collects the worker, history, job list, examination, status text and saved documents of
        /// one history record into ViewData for the status sheet.
        /// </summary>
        [HttpPost]
        public IActionResult GetPdfStatuszlap(String id, int history)
        {

            Margins = Setmargins(35, 20, 15, 15, 210, 297, "portrait");


            FeszMunkavallaloRec Munkavallalo = fe.Munkas(history, "H");
            HistoryRec History = fe.GetHistoryOne(history);
            List<MunkavallaloMunkakorokViewRec> Munkakor = fe.DolgozoMunkakorView((int)Munkavallalo.ID_MUNKAVALLALO);
            FeszVizsgalatRec Vizsgalat = fe.GetFeszVizsgalat(history);
            FeszStatuszTextRec StatText = fe.GetFeszStatuszText(Vizsgalat.ID_VIZSGALAT);
            List<DoksikClass> doksik = new();

            // One-row query: Ertek1 and Ertek2 hold the kezelonev of the two doctor ids on the
            // history row, and ErtekN1 holds its fi_egyseg; the other columns are constant.
            GetSSSDDDRec orvosok = fe.As.GetSqlOne<GetSSSDDDRec>("select (select kezelonev from kezelo where id_kezelo = fi_kezeloorvos) as Ertek1,(select kezelonev from kezelo where id_kezelo = fi_lezaro_orvos) as Ertek2,'' as Ertek3,fi_egyseg as ErtekN1,0.00 as Ertekn2, 0.00 as ErtekN3 from history where id_history = " + history.ToString());
            //és dokumentumok amit lementtünk korábban
            int ll_munkav = Munkakor.FindIndex(m => m.ID_BEOSZTAS == Vizsgalat.FI_BEOSZTAS);
            // ll_munkav is the index of the job whose ID_BEOSZTAS matches the examination's
            // FI_BEOSZTAS. When none matches, FindIndex gives -1, which becomes 0, so the view
            // falls back to the first job. Jobs [5, 8] with FI_BEOSZTAS 8 give index 1.
            if (ll_munkav == -1) ll_munkav = 0;




            // Documents are gathered only when the history row was found; otherwise doksik stays
            // empty.
            if (orvosok != null)
            {
                // The editor menu is chosen by the history row's fi_egyseg and the session's
                // idkezelo; each entry then looks up its saved document for this history.
                List<LeirasREc> lOrvosok = fe.As.GetEditorMenu((int)orvosok.ErtekN1, (decimal)HttpContext.Session.GetInt32("idkezelo"));
                for (int o = 0; o < lOrvosok.Count; o++)
                {
                    var dok2 = fe.As.GetHistdokumentum(history, lOrvosok[o].ID_LEIRAS);


                    // Each DoksikClass pairs a menu entry's id, name and format with the two tuple
                    // parts GetHistdokumentum returned.
                    doksik.Add(new DoksikClass(lOrvosok[o].ID_LEIRAS, history, dok2.Item1, lOrvosok[o].LEIRASNEV, lOrvosok[o].FORMATUM, dok2.Item2, 0, "", ""));


                }
            }




            // These ViewData keys reach the view through the controller instance passed to
            // ViewPdfController.
            ViewData["Orvosok"] = orvosok;
            ViewData["Vizsgalat"] = Vizsgalat;
            ViewData["History"] = History;
            ViewData["Dolgozo"] = Munkavallalo;
            ViewData["Munkakor"] = Munkakor;
            ViewData["StatText"] = StatText;
            ViewData["doksik"] = doksik;
            ViewData["ll_munkav"] = ll_munkav;



            ViewData["korl"] = fe.As.KorlatozasokKiirasList(history);

            return new ViewPdfController(this, id, false, "", "", 0, null, Margins);

        }

        /// <summary>
        /// Test variant: the caller supplies all margins and orientation directly instead of
        /// reading them from a form record, and the preview content is always treated as text.
        /// </summary>
        [HttpPost]
        public IActionResult GetPdfNyomtatvanyTeszt(string id, int adatId, int formsId, int mt, int mb, int ml, int mr, int pw, int ph, string orient)
        {
            Margins = Setmargins(mt, mb, ml, mr, pw, ph, orient);
            string stringdata = fe.As.PreviewLoad(adatId);
            stringdata = fe.As.StringToHtml(stringdata);
            return new ViewPdfController(this, id, false, stringdata, "", 0, null, Margins);
        }

        //print 

        [HttpPost]
        public IActionResult GetPdfprint(string id, string file)
        {
            // DownloadFileAsync reads synchronously despite its name; the bytes go out in "pdf"
            // mode with no HTML or table.
            byte[] pdfcontent = DownloadFileAsync(file);

            return new ViewPdfController(this, "pdf", false, "", "", 0, pdfcontent);
        }

        public IActionResult GetPdffromPdf(string id, string file)
        {

            // Same as GetPdfprint, but the bytes come from fe.GetPdfEhr.
            byte[] pdfcontent = fe.GetPdfEhr(file);

            return new ViewPdfController(this, "pdf", false, "", "", 0, pdfcontent);
        }
        [HttpPost]
        public async Task<Microsoft.AspNetCore.Mvc.IActionResult> GetPdfKartononMaradtak(string id, int egyseg, string egysegnev, DateTime kezd, DateTime vege)
        {

            // The end date is moved one day later before the query, and ViewData["vege"] then
            // shows that shifted date too.
            vege = vege.AddDays(1);
            Margins = Setmargins(45, 20, 15, 15, 210, 297, "portrait");
            KartonozonMaradtFeszProp props = new KartonozonMaradtFeszProp(egyseg, kezd, vege);
            List<Elojegyzes.Models.Lists.KartonozonMaradtFesz> tipusok = await listAsync.GetKartonozonMaradtFesz(props);
            ViewData["lista"] = tipusok;
            ViewData["kezd"] = kezd.ToString("yyyy.MM.dd");
            ViewData["vege"] = vege.ToString("yyyy.MM.dd");
            ViewData["egysegnev"] = egysegnev;
            return new ViewPdfController(this, id, false, "", "", 0, null, Margins);
        }
        public async Task<Microsoft.AspNetCore.Mvc.IActionResult> GetPdfKartonozattakEgyseg(string id, string egyseg, string egysegnev, DateTime kezd, DateTime vege)
        {
            vege = vege.AddDays(1);
            // Same flow as GetPdfKartononMaradtak but with a string egyseg and the
            // KartonozottakEgyseg list; the egysegnev argument is not placed in ViewData.
            Margins = Setmargins(45, 20, 15, 15, 210, 297, "portrait");
            KartonozonMaradtFeszPropMore props = new KartonozonMaradtFeszPropMore(egyseg, kezd, vege);
            List<KartonozottakEgyseg> tipusok = await listAsync.GetKartonozottakEgysegAsync(props);
            ViewData["lista"] = tipusok;
            ViewData["kezd"] = kezd.ToString("yyyy.MM.dd");
            ViewData["vege"] = vege.ToString("yyyy.MM.dd");
            ViewData["egysegnev"] = "";
            return new ViewPdfController(this, id, false, "", "", 0, null, Margins);
        }

        /// <summary>
        /// Path.Combine with an empty first part returns the second, and GetFullPath resolves any
        /// ".." segments. A file name that resolves outside the base folder therefore fails the
        /// StartsWith test and throws UnauthorizedAccessException.
        /// </summary>
        public byte[] DownloadFileAsync(string file)
        {
            var baseFolder = Path.GetFullPath(@"c:\inetpub\wwwroot\ehr\");
            var serverFilePath = Path.GetFullPath(Path.Combine("", @"c:\inetpub\wwwroot\ehr\" + file));
            if (!serverFilePath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
                throw new UnauthorizedAccessException("A kért fájl nem a megengedett mappában van.");

            // The file is copied into memory, rewound, and copied again by ReadFully into an
            // exact-length array; a missing file makes FileStream throw FileNotFoundException.
            var memory = new MemoryStream();
            using (var stream = new FileStream(serverFilePath, FileMode.Open))
            {
                stream.CopyTo(memory);
            }
            memory.Position = 0;
            return ReadFully(memory);
        }


        /// <summary>
        /// Copies 16 KB at a time until Read returns 0, so it works on streams whose length is
        /// unknown. For a 40 KB stream it takes three reads of 16, 16 and 8 KB.
        /// </summary>
        public byte[] ReadFully(Stream input)
        {
            byte[] buffer = new byte[16 * 1024];
            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Gathers a worker's registry data for the worker list sheet; some lists are keyed by the
        /// worker id, others by the linked FI_BETEG id.
        /// </summary>
        [HttpPost]
        public IActionResult MunkavallaloLista(String id, decimal dolgozo)
        {


            Margins = Setmargins(65, 20, 15, 15, 210, 297, "portrait");

            // FI_BETEG of the worker, or 0 when the worker row is missing or the column is null.
            decimal id_mva = (from f in db.FE_MUNKAVALLALO
                              where f.ID_MUNKAVALLALO == dolgozo
                              select f.FI_BETEG).FirstOrDefault() ?? 0;

            MunakavllaloListaClass tipusok = new();

            tipusok.Fe_ListaTorzsadatMunkakorok = fe.Fe_ListaTorzsadatMunkakorok((int)dolgozo);
            tipusok.Fe_listaKepzettsegek = fe.Fe_listaKepzettsegek((int)dolgozo);
            tipusok.FeCsaladiAnamnezis = fe.GetFeCsaladiAnamnezis((int)dolgozo);

            // Allergy and lifestyle data use the FI_BETEG id, while job, training, family history
            // and disease lists use the worker id.
            tipusok.AllergiaSzoveg = es.GetAllergiaBeteg((int)id_mva);
            tipusok.AllergiaTetel = es.GetAllergiaTetel((int)id_mva, (decimal)HttpContext.Session.GetInt32("idkezelo"));

            // The four disease lists differ only by the code letter passed to GetFeBetegsegek.
            tipusok.FeBetegsegek1 = fe.GetFeBetegsegek((int)dolgozo, "f");
            tipusok.FeBetegsegek2 = fe.GetFeBetegsegek((int)dolgozo, "j");
            tipusok.FeBetegsegek3 = fe.GetFeBetegsegek((int)dolgozo, "e");
            tipusok.FeBetegsegek4 = fe.GetFeBetegsegek((int)dolgozo, "i");
            tipusok.Expozicio = fe.GetExpozicio((int)dolgozo, 0);
            tipusok.Eletmod = fe.GetEletmod((int)id_mva);
            ViewData["Dolgozo"] = tipusok;
            return new ViewPdfController(this, id, false, "", "", 0, null, Margins);

        }


        /// <summary>
        /// Info sheet data: the worker's jobs, the current result for this history, earlier results
        /// for the same FI_BETEG id, exposures and restriction text.
        /// </summary>
        [HttpPost]
        public IActionResult InfoLap(String id, decimal dolgozo, decimal history)
        {

            Margins = Setmargins(65, 20, 15, 15, 210, 297, "portrait");

            decimal id_mva = (from f in db.FE_MUNKAVALLALO
                              where f.ID_MUNKAVALLALO == dolgozo
                              select f.FI_BETEG).FirstOrDefault() ?? 0;


            FeInfoLap tipusok = new();
            tipusok.Fe_ListaTorzsadatMunkakorok = fe.Fe_ListaTorzsadatMunkakorok((int)dolgozo);

            tipusok.Alkalmassagi = fe.FeInfoLap(history);
            tipusok.AlkalmassagiList = fe.FeInfoLapKorabbi(history, id_mva);

            tipusok.Expozicio = fe.GetExpozicio((int)dolgozo, 0);

            ViewData["korl"] = fe.As.KorlatozasokKiiras(history);

            ViewData["lista"] = tipusok;


            return new ViewPdfController(this, id, false, "", "", 0, null, Margins);

        }


        /// <summary>
        /// Loads the laboratory request model asynchronously and passes no table name or record id.
        /// </summary>
        [HttpPost]
        public async Task<IActionResult> LaborKeroLap(string id, decimal Id_Vizsker)
        {
            Margins = Setmargins(20, 20, 15, 15, 210, 297, "portrait");

            LabKerModel model = await diagns.GetLaborKerolapAsync(Id_Vizsker);


            ViewData["lista"] = model;


            return new ViewPdfController(this, id, false, "", "", 0, null, Margins);

        }


        [HttpPost]
        public async Task<IActionResult> RTGKeroLap(string id, decimal Id_Vizsker)
        {
            Margins = Setmargins(20, 20, 15, 15, 210, 297, "portrait");

            RtgKerModel model = await diagns.GetRtgKerolapAsync(Id_Vizsker);


            ViewData["lista"] = model;


            // Unlike LaborKeroLap, this passes the table name "TAROLT_NYOMT" and the request id on
            // to the result.
            return new ViewPdfController(this, id, false, "", "TAROLT_NYOMT", Id_Vizsker, null, Margins);

        }



        [HttpPost]
        public IActionResult AttekintoLap(String id, decimal dolgozo)
        {


            Margins = Setmargins(65, 20, 15, 15, 210, 297, "portrait");

            FeAttekintoLapClasas tipusok = new FeAttekintoLapClasas();

            // queryhystory collects the History id of every overview row and drives the diagnosis,
            // intervention, document and examination queries.
            decimal[] queryhystory = new decimal[] { };

            decimal id_mva = (from d in db.FE_MUNKAVALLALO
                              where d.ID_MUNKAVALLALO == dolgozo
                              select d.FI_BETEG).FirstOrDefault() ?? 0;

            tipusok.GetAttekintoLap = fe.GetAttekintoLap(id_mva);
            // When GetAttekintoLap returns null, only that null field reaches the view and none of
            // the other lists are loaded.
            if (tipusok.GetAttekintoLap != null)
            {

                if (tipusok.GetAttekintoLap.Count > 0)
                {

                    // The array grows by one per row, so three overview rows yield a three-element
                    // array in row order.
                    for (int r = 0; r < tipusok.GetAttekintoLap.Count; r++)
                    {
                        Array.Resize(ref queryhystory, queryhystory.Length + 1);
                        queryhystory[queryhystory.Length - 1] = tipusok.GetAttekintoLap[r].History;
                    }
                }


                tipusok.Fe_ListaTorzsadatMunkakorok = fe.Fe_ListaTorzsadatMunkakorok((int)dolgozo);

                tipusok.GetHallasgorbe = fe.GetHallasgorbe(id_mva);
                tipusok.GetDiagnozis = fe.GetDiagnozis(queryhystory);
                tipusok.GetBeavatkKorabbiakAll = fe.GetBeavatkKorabbiakAll(queryhystory);
                tipusok.GetHistdokumentumList = fe.As.GetHistdokumentumList(queryhystory);
                tipusok.GetFeszVizsgalatLista = fe.GetFeszVizsgalatLista(queryhystory);
            }

            ViewData["lista"] = tipusok;


            return new ViewPdfController(this, id, false, "", "", 0, null, Margins);

        }


        [HttpPost]
        public IActionResult KotVizsg(String id, String IdMunkakor, DateTime KezdDatum, DateTime VegeDatum)
        {


            Margins = Setmargins(45, 20, 10, 10, 210, 297, "portrait");


            var munkakorok = IdMunkakor;

            // Apostrophes and the "titlemunkakor," prefix are stripped from the posted text:
            // "'titlemunkakor,12','15'" becomes "titlemunkakor,12,15" and then "12,15".
            munkakorok = munkakorok.Replace("'", "").Replace("titlemunkakor,", "");


            List<KotVizsgListRec> tipusok = fe.KotVizsgList(munkakorok, KezdDatum, VegeDatum, (decimal)HttpContext.Session.GetInt32("idkezelo"));


            ViewData["kovVizsgLista"] = tipusok;
            ViewData["kezddatum"] = KezdDatum.ToString("yyyy.MM.dd");
            ViewData["vegedatum"] = VegeDatum.ToString("yyyy.MM.dd");


            return new ViewPdfController(this, id, false, "", "", 0, null, Margins);

        }


        /// <summary>
        /// Renders the forgalmi list from a parameter string stored under preview id ii; aa "f"
        /// picks landscape, anything else portrait.
        /// </summary>
        [HttpPost]
        public IActionResult FeszForgalmi(string id, int ii, string aa)
        {

            if (aa == "f")
            {
                Margins = Setmargins(55, 20, 10, 10, 210, 297, "landscape");

            }
            else
            {
                Margins = Setmargins(45, 20, 10, 10, 210, 297, "portrait");

            }
            // The stored string holds pipe-separated fields in this order: munk, forgjelleg, kezd,
            // vege, lmunk, forgjellegtipus, ll_jelleg, fialLabel, ll_tiptype. Each field must be
            // followed by a pipe, otherwise IndexOf returns -1 and Substring throws. Both dates
            // are parsed with the current culture.
            string par = fe.As.PreviewLoad(ii);

            string param = par;



            string munk = par.Substring(0, par.IndexOf("|"));
            par = par.Substring(par.IndexOf("|") + 1);
            string forgjelleg = par.Substring(0, par.IndexOf("|"));
            par = par.Substring(par.IndexOf("|") + 1);
            DateTime kezd = DateTime.Parse(par.Substring(0, par.IndexOf("|")));
            par = par.Substring(par.IndexOf("|") + 1);
            DateTime vege = DateTime.Parse(par.Substring(0, par.IndexOf("|")));
            par = par.Substring(par.IndexOf("|") + 1);

            string lmunk = par.Substring(0, par.IndexOf("|"));
            par = par.Substring(par.IndexOf("|") + 1);
            string forgjellegtipus = par.Substring(0, par.IndexOf("|"));
            par = par.Substring(par.IndexOf("|") + 1);
            string ll_jelleg = par.Substring(0, par.IndexOf("|"));
            par = par.Substring(par.IndexOf("|") + 1);
            string fialLabel = par.Substring(0, par.IndexOf("|"));
            par = par.Substring(par.IndexOf("|") + 1);
            string ll_tiptype = par.Substring(0, par.IndexOf("|"));

            // The list query receives the whole unsplit string, not the parsed fields.
            List<Elojegyzes.Models.Lists.ForgalmiAlkalmasNyomtat> tipusok = fe.FeszForgalmiList(param, (decimal)HttpContext.Session.GetInt32("idkezelo"));


            ViewData["Lista"] = tipusok;


            if (ll_jelleg == "0") //Az orvos mindent lát minden jelleget minden típust
            {
                ViewData["tipus"] = fe.GetJellegTip("", (decimal)HttpContext.Session.GetInt32("idkezelo"));
                ViewData["jelleg"] = fe.GetJellegKod("", (decimal)HttpContext.Session.GetInt32("idkezelo"));
                ViewData["orvos"] = fe.GetForgalmiOrvos("", (decimal)HttpContext.Session.GetInt32("idkezelo"));
            }
            else
            {
                // A non-zero ll_jelleg narrows the type, jelleg and doctor lookups to the parsed
                // ll_tiptype, forgjelleg and munk.
                ViewData["tipus"] = fe.GetJellegTip(ll_tiptype, (decimal)HttpContext.Session.GetInt32("idkezelo"));
                ViewData["jelleg"] = fe.GetJellegKod(forgjelleg, (decimal)HttpContext.Session.GetInt32("idkezelo"));
                ViewData["orvos"] = fe.GetForgalmiOrvos(munk, (decimal)HttpContext.Session.GetInt32("idkezelo"));

            }
            ViewData["kezddatum"] = kezd.ToString("yyyy.MM.dd");
            ViewData["vegedatum"] = vege.ToString("yyyy.MM.dd");
            // The view gets ll_jelleg under "param" to tell the two modes apart.
            ViewData["param"] = ll_jelleg;


            return new ViewPdfController(this, id, false, "", "", 0, null, Margins);

        }


        [HttpPost]
        public IActionResult VizsgOssz(string id, int ii, string aa)
        {


            Margins = Setmargins(55, 20, 10, 10, 210, 297, "portrait");

            // This stored string uses a different field order than FeszForgalmi: munk, forgjelleg,
            // fialLabel, fiColor, ll_tiptype, kezd, vege. Only the two dates are read here, and
            // the whole string goes to VizsgOsszList.
            string par = fe.As.PreviewLoad(ii);

            string param = par;
            string munk = par.Substring(0, par.IndexOf("|"));
            par = par.Substring(par.IndexOf("|") + 1);
            string forgjelleg = par.Substring(0, par.IndexOf("|"));
            par = par.Substring(par.IndexOf("|") + 1);
            string fialLabel = par.Substring(0, par.IndexOf("|"));
            par = par.Substring(par.IndexOf("|") + 1);
            string fiColor = par.Substring(0, par.IndexOf("|"));
            par = par.Substring(par.IndexOf("|") + 1);
            string ll_tiptype = par.Substring(0, par.IndexOf("|"));
            par = par.Substring(par.IndexOf("|") + 1);
            DateTime kezdDat = DateTime.Parse(par.Substring(0, par.IndexOf("|")));
            par = par.Substring(par.IndexOf("|") + 1);
            DateTime vegeDat = DateTime.Parse(par.Substring(0, par.IndexOf("|")));




            List<FeszVizsgalatOsszesen> tipusok = fe.VizsgOsszList(param, (decimal)HttpContext.Session.GetInt32("idkezelo"));
            ViewData["Lista"] = tipusok;



            ViewData["kezddatum"] = kezdDat.ToString("yyyy.MM.dd");
            ViewData["vegedatum"] = vegeDat.ToString("yyyy.MM.dd");


            return new ViewPdfController(this, id, false, "", "", 0, null, Margins);

        }

        [HttpPost]
        public IActionResult KulsoBeutFESZ(string id, string egysegIds, DateTime Kezd, DateTime Vege)
        {

            // egysegIds must be a comma-separated list of integers: "3,7" becomes [3, 7], while an
            // empty entry such as "3,,7" or an empty string makes int.Parse throw.
            int[] egysegids = egysegIds.Split(",").Select(int.Parse).ToArray();




            Margins = Setmargins(35, 20, 15, 15, 210, 297, "portrait");


            KulsoBeutFeszPrintModel lista = new KulsoBeutFeszPrintModel();
            lista.KezdDat = Kezd;
            lista.VegeDat = Vege;
            lista.Beutalasok = ks.KulsoBeutListFESZ(egysegids, Kezd, Vege);

            ViewData["lista"] = lista;


            return new ViewPdfController(this, id, false, "", "", 0, null, Margins);

        }


        [HttpPost]
        public IActionResult KulsoBeut(string id, string egysegIds, DateTime Kezd, DateTime Vege)
        {

            // Same parsing as KulsoBeutFESZ; only the list source differs.
            int[] egysegids = egysegIds.Split(",").Select(int.Parse).ToArray();


            Margins = Setmargins(35, 20, 15, 15, 210, 297, "portrait");


            KulsoBeutPrintModel lista = new KulsoBeutPrintModel();
            lista.KezdDat = Kezd;
            lista.VegeDat = Vege;
            lista.Beutalasok = ks.KulsoBeutList(egysegids, Kezd, Vege);

            ViewData["lista"] = lista;


            return new ViewPdfController(this, id, false, "", "", 0, null, Margins);

        }




        /// <summary>
        /// Builds a fresh FormsMargins and fills each null argument with its default: top 65,
        /// bottom 20, left and right 15, size 210×297, portrait. Setmargins(null, 10, …) thus gives
        /// top 65 and bottom 10.
        /// </summary>
        public FormsMargins Setmargins(int? Mt, int? Mb, int? Ml, int? Mr, int? Paperw, int? Paperh, string orient)
        {
            FormsMargins Marginsw = new();
            Marginsw.Mb = Mb ?? 20;
            Marginsw.Mt = Mt ?? 65;
            Marginsw.Ml = Ml ?? 15;
            Marginsw.Mr = Mr ?? 15;
            Marginsw.Paperw = Paperw ?? 210;
            Marginsw.Paperh = Paperh ?? 297;
            Marginsw.Orientation = orient ?? "portrait";
            return Marginsw;
        }

        [HttpPost]
        public IActionResult SzakvelemenyPrint(string id, decimal szakvelId)
        {
            Margins = Setmargins(35, 20, 15, 15, 210, 297, "portrait");
            // The empty model is replaced at once by the one SzakvelemenyNyomtat returns.
            SzakvelPrintClass model = new();
            model = ks.SzakvelemenyNyomtat(szakvelId);

            // The session must hold "kezelofull"; if it is missing, reading KEZELONEV below fails.
            GetKezeloFullRec = HttpContext.Session.Get<KezeloFullRec>("kezelofull");

            // The stamp line is the name followed by the login code in parentheses, for example
            // "Name (Code)".
            model.OrvosNev_Pecset = GetKezeloFullRec.KEZELONEV + " (" + GetKezeloFullRec.BELEPOKOD + ")";
            model.OrvosBeosztas = GetKezeloFullRec.KEZELOBEOSZT;



            ViewData["lista"] = model;


            return new ViewPdfController(this, id, false, "", "", 0, null, Margins);

        }

        [HttpPost]
        public IActionResult ElukerPrint(string id, string json, string betegNev, string betegTaj)
        {
            Margins = Setmargins(35, 20, 15, 15, 210, 297, "portrait");
            ElukerPrintClass model = new();
            // The posted JSON is read with case-insensitive property names; malformed JSON makes
            // Deserialize throw JsonException.
            model.ElukerElem = JsonSerializer.Deserialize<IgenylistaItem>(json, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
            model.BetegNev = betegNev;
            model.BetegTaj = betegTaj;


            ViewData["lista"] = model;


            return new ViewPdfController(this, id, false, "", "", 0, null, Margins);

        }

        /// <summary>
        /// The TANITA body-composition result of a measurement (MuszerService.TanitaPrintData) as PDF:
        /// Views/Pdf/TanitaPrint.cshtml holds the partial Pages/Muszer/_TanitaPrint.
        /// </summary>
        [HttpPost]
        public IActionResult TanitaPrint(string id, decimal idTanita, [FromServices] MuszerService ms)
        {
            Margins = Setmargins(20, 20, 15, 15, 210, 297, "portrait");
            ViewData["lista"] = ms.TanitaPrintData(idTanita);
            return new ViewPdfController(this, id, false, "", "", 0, null, Margins);
        }

        /// <summary>
        /// Collects the proforma header, items, billing data and payment mode for one proforma id.
        /// </summary>
        [HttpPost]
        public IActionResult Proforma(string id, int idprof)
        {
            Margins = Setmargins(85, 20, 15, 15, 210, 297, "portrait");


            ProformaPrint model = new();

            model.pfej = pr.GetProformaFejEdit(idprof);
            model.tetel = pr.GetProfTetel(idprof);
            // Billing data depends on the doctor id in the header, so the header must be loaded
            // first.
            model.szlaadat = pr.GetSzamlaAdat(model.pfej.Fi_Orvos);
            model.fizmod = pr.GetFizmod(idprof);


            ViewData["lista"] = model;
            return new ViewPdfController(this, id, false, "", "", 0, null, Margins);

        }
    }
}
