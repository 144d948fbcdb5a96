/*
 * Reads pipe-delimited HL7 lines and stores the laboratory results of each message against a
 * request in the database. HandleLabMessages copies the lines into dw_1 and splits them into
 * messages at each MSH line. PreScanMessage checks each message's segment types and detects text,
 * RTF or PDF reports, then ProcessHL7Message sends every segment to its handler and ends with
 * StoreResultsInDatabase. The handlers only fill instance fields and the dw_2 table, apart from
 * ZW1, which inserts interventions. The store methods read that state and write RESULT, LELETSZOV,
 * LELETSZOV_RTF, PDF and DOKUMENTUM rows, update the request and patient record, and may write a
 * file for an external laboratory. All of this state lives on the instance, so overlapping calls
 * on one instance would share it.
 */
#pragma warning disable 8981
using System.Data;
using System.IO.Compression;
using System.Text;
using Elojegyzes.Bll;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;

namespace Elojegyzes.Web
{
    #region fields
    public partial class LabMsgHandlerService
    {
        /// <summary>
        /// Database context used both through LINQ on entity sets and through raw SQL in
        /// ExecuteSqlRaw and SqlQueryRaw; tracked changes are committed by the SaveChanges call
        /// inside each store method rather than once per message.
        /// </summary>
        private readonly EloDbContext Db;
        public readonly UserService us;
        private readonly AdminService As;
        private readonly ElojegyzesService es;
        private readonly FESZService fe;
        private readonly IConfiguration _configuration;
        
        /// <summary>
        /// One row per input line, in file order, with the raw text in column szoveg; the cursors
        /// ll_i and ll_ii index into it by position.
        /// </summary>
        private DataTable dw_1;
        /// <summary>
        /// The result rows of the current message, one per OBX segment other than VALID and TORLES.
        /// ProcessOBXSegment fills them, ProcessIndividualResults reads them, and they are cleared
        /// at every MSH line.
        /// </summary>
        private DataTable dw_2;
        
        private string ls;
        private string ls_egyseg_;
        private string ls_jel;
        private string ls_jel_;
        private string LS_REN;
        private string ls_tipus;
        private string ls_rendid;
        private string ls_bnokod;
        private string ls_terkat;
        private string LS_FLAG;
        private string LS_STATUS;
        private string LS_VALUE;
        private string LS_SZOVEG;
        
        private string ls_rtf_szoveg = "";
        private string ls_id;
        private string ls_egyseg;
        /// <summary>
        /// Field 25 of the last OBR; FinalizeResult compares it, ignoring case, with "F" when
        /// is_halas is "I".
        /// </summary>
        private string ls_final = "I";
        private string ls_leletszov;
        private string ls_komm_labor;
        private string ls_leletezo;
        private string ls_szov;
        /// <summary>
        /// Separate report text kept when an RTF or PDF result is also present. StoreTextResult
        /// falls back to ls_leletszov when it is empty and clears it after use; FinalizeResult uses
        /// it when no formatted text was found.
        /// </summary>
        private string ls_bakter_sz = "";
        private string ls_nev;
        private string ls_anev;
        private string ls_lnev;
        private string ls_tajtip;
        private string ls_neme;
        private string ls_irsz;
        private string ls_varos;
        private string ls_cim;
        private string ls_taj;
        private string ls_allamp;
        private string ls_kilep = "N";
        private string LS_NOTES;
        private string pdf_filenev = "";
        /// <summary>
        /// Lines for the external laboratory built by FormatExternalLabData, one per stored result;
        /// FinalizeResult sends them when the request has an external id.
        /// </summary>
        private string ls_idegen = "";
        private string ls_file;
        private string ls_datum;
        private string ls_kod;
        private string ls_refa;
        private string ls_reff;
        private string ls_megj;
        private string ls_log;
        private string ls_beav;
        /// <summary>
        /// Text of a VALID OBX as "name: value", with the NTE lines that follow appended on new
        /// lines; ls_torles below works the same way for TORLES.
        /// </summary>
        private string ls_valid = "";
        private string ls_torles = "";
        private string ls_pdf = "N";
        /// <summary>
        /// Three-letter type of the last non-empty segment handled; ProcessNTESegment uses it to
        /// tell a note directly after OBR from other notes.
        /// </summary>
        private string ls_last = "";
        /// <summary>
        /// Whole text of the message being pre-scanned, written to a hiba log file when the message
        /// is rejected.
        /// </summary>
        private string ls_ellen = "";
        /// <summary>
        /// Flags holding "I" or "N": ls_bakter marks a text, RTF or PDF report, and ls_rtf and
        /// ls_pdf mark the kind. They are reset to "N" on every line of the outer loop and set by
        /// PreScanMessage and ProcessOBXSegment.
        /// </summary>
        private string ls_bakter = "N";
        private string ls_rtf = "N";
        private string ls_note_decimal;
        
        private decimal ll_recco = 0;
        /// <summary>
        /// Request id of the current message, set from ZF1, ORC or OBR and replaced in
        /// StoreResultsInDatabase by the VIZSKER id. Zero means no request, which skips ZW1
        /// handling and all storing.
        /// </summary>
        private decimal ll_id = 0;
        private decimal LL_NEWID = 0;
        private decimal LL_X = 0;
        private decimal LL_TESTID = 0;
        private decimal LL_RQID = 0;
        private decimal ll_cso = 0;
        private decimal LL_TETEL = 0;
        private decimal LL_TEMP = 0;
        private decimal ll_request = 0;
        private decimal LL_FRACTID = 0;
        private decimal LL_NOTID = 0;
        private decimal ll_kero = 0;
        /// <summary>
        /// Look-ahead cursor that PreScanMessage uses to walk a message without moving ll_i.
        /// </summary>
        private decimal ll_ii = 0;
        /// <summary>
        /// The request's ID_EGYSEG, used to find the fraction for each result code.
        /// </summary>
        private decimal ll_egyseg = 0;
        private decimal ll_nbid = 0;
        private decimal ll_hpatid = 0;
        private decimal ll_hrequid = 0;
        private decimal ll_hsampleid = 0;
        private decimal LL_Y = 0;
        private decimal LL_KERES = 0;
        private decimal LL_LELET = 0;
        private decimal LL_RECORD = 0;
        private decimal ll_beav = 0;
        private decimal ll_menny = 0;
        /// <summary>
        /// The request's IDEGEN_ID, 0 when null; a nonzero value turns on the external-laboratory
        /// output.
        /// </summary>
        private decimal ll_idegen = 0;
        /// <summary>
        /// Validator id found from OBR field 32; FinalizeResult falls back to il_leletezo when it
        /// is 0.
        /// </summary>
        private decimal ll_leletezo = 0;
        private decimal LL_GENKOD = 0;
        private decimal ll_result = 0;
        private decimal ll_id0 = 0;
        private decimal ll_lep = 0;
        /// <summary>
        /// Main cursor into dw_1, shared by HandleLabMessages and ProcessHL7Message. After a
        /// message it is left on the message's last line, so the outer increment lands on the next
        /// MSH line.
        /// </summary>
        private decimal ll_i = 0;
        /// <summary>
        /// Row index used by ProcessIndividualResults.
        /// </summary>
        private decimal ll_c = 0;
        private decimal ll_fraktid = 0;
        private decimal LL_VIZSKER = 0;
        
        private decimal[] LL_REQ;
        private decimal LD_VALUE;
        private decimal LD_REFA;
        private decimal LD_REFF;
        private decimal ld_sorsz;
        
        private DateTime ldt_ido;
        /// <summary>
        /// Time from OBR field 22, written as the request's completion date. FinalizeResult sets it
        /// to the current time after use, so a later message without a usable OBR date carries that
        /// time.
        /// </summary>
        private DateTime LDT_MA;
        private DateTime ldt_szul;
        private DateTime LDT_MINTA;
        private DateTime ldt_most;
        private DateTime ld_ido;
        private DateTime LD_MINTA;
        private DateTime ld_szul;
        
        /// <summary>
        /// Cleared when a plain message has no result rows or a result insert fails; FinalizeResult
        /// and the StoreResultText call run only while it is true.
        /// </summary>
        private bool LB_OKE;
        /// <summary>
        /// Starts true for each stored message and is cleared when an earlier RESULT row for the
        /// same request and fraction is replaced; FinalizeResult then skips FinalizeDocument in its
        /// non-is_halas branch.
        /// </summary>
        private bool LB_NEW;
        private byte[] lbl_szoveg;
        private byte[] lbl_temp;
        private byte[] lbl_kszoveg;
        private byte[] lbl_ures;
        private byte[] lbl_bak0;
        private byte[] lbl_bak1;
        /// <summary>
        /// PDF bytes extracted by ProcessPDFResult and stored by StorePDFResult.
        /// </summary>
        private byte[] lb_pdf;
        
        private string is_in_path;
        private string is_in_sema;
        private string is_in_file;
        private string is_in_sema_hosp;
        /// <summary>
        /// Prefix for the hiba*.log and error.log names; it is joined by plain concatenation, so it
        /// must end with a directory separator for the files to land inside the folder.
        /// </summary>
        private string is_log_path;
        
        /// <summary>
        /// Operator id written to new rows. When it is still 0 at the first report message, it is
        /// read from the DefaultUserId configuration key and kept for later messages.
        /// </summary>
        private decimal gi_user = 0;
        private decimal il_leletezo;
        private decimal gl_egyseg = 0;
        
        /// <summary>
        /// Line break used when joining texts: Environment.NewLine, so CR LF on Windows and LF
        /// elsewhere.
        /// </summary>
        private string gs_mcr = Environment.NewLine;
        /// <summary>
        /// Base directory of the application; the temp folder for PDF extraction is created under
        /// it.
        /// </summary>
        private string gs_current_dir = AppDomain.CurrentDomain.BaseDirectory;
        private string gs_debug = "I";
        private int il_szunet = 1000;
        /// <summary>
        /// When "I", FinalizeResult stores the document only for results whose OBR field 25 is F.
        /// </summary>
        private string is_halas = "";
        private string is_lep = "N";
        /// <summary>
        /// Per-message validity flag: PreScanMessage sets it to "N" on any segment type outside the
        /// accepted list, and a text, RTF or PDF report sets it back to "I".
        /// </summary>
        private string lb_ellen = "I";
        
        private string is_komm_intezet;
        /// <summary>
        /// Folder prefix for the OUT\ and log\ subfolders used for external-laboratory files; like
        /// is_log_path, it must end with a separator.
        /// </summary>
        private string IS_KOMM_PATH;
        /// <summary>
        /// Formatted result text read back from LELETSZOV.szoveg_rtf in FinalizeResult;
        /// TransferResultToPatientRecord also reads it.
        /// </summary>
        private string IS_LELET;
        
        #endregion
        /// <summary>
        /// Only keeps the injected services; the data tables and per-message state are built when
        /// HandleLabMessages runs.
        /// </summary>
        public LabMsgHandlerService(EloDbContext Db, UserService userService, AdminService As, ElojegyzesService es,FESZService fe, IConfiguration configuration)
        {
            this.Db = Db;
            this.us = userService;
            this.As = As;
            this.es = es;
            this.fe = fe;
            this._configuration = configuration;
        }

        /// <summary>
        /// Read HL7 message from file
        /// </summary>
        public string[] ReadHL7Message(string filePath)
        {
            // A missing file raises FileNotFoundException rather than returning an empty array; an
            // existing file yields every line, empty ones included.
            if (File.Exists(filePath))
            {
                return File.ReadAllLines(filePath);
            }
            throw new FileNotFoundException("HL7 message file not found.", filePath);
        }

        #region collectdata
        /// <summary>
        /// Initialize DataTables
        /// </summary>
        private void InitializeDataTables()
        {
            // Rebuilt on every HandleLabMessages call, so rows from an earlier input never carry
            // into the next one.
            dw_1 = new DataTable();
            dw_1.Columns.Add("szoveg", typeof(string));
            
            dw_2 = new DataTable();
            // The column names must match what ProcessOBXSegment writes and
            // ProcessIndividualResults reads; renaming one means changing both sides.
            dw_2.Columns.Add("kod", typeof(string));
            dw_2.Columns.Add("megnev", typeof(string));
            dw_2.Columns.Add("ertek", typeof(string));
            dw_2.Columns.Add("egyseg", typeof(string));
            dw_2.Columns.Add("referencia", typeof(string));
            dw_2.Columns.Add("JEL", typeof(string));
            dw_2.Columns.Add("megj", typeof(string));
        }

        /// <summary>
        /// Main method to handle lab messages
        /// </summary>
        public Task HandleLabMessages(string[] hl7Message)
        {
            // The input is first copied into dw_1 so both cursors can address lines by position.
            InitializeDataTables();

            foreach (string line in hl7Message)
            {
                DataRow dr = dw_1.NewRow();
                dr["szoveg"] = line;
                dw_1.Rows.Add(dr);
            }
            // Lines before the first MSH, and the lines of a rejected message, are stepped over
            // without effect; only an MSH line starts work.
            ll_i = 0;
            while (ll_i < dw_1.Rows.Count)
            {
                // These per-message values are reset on every line, before the MSH test, so each
                // message starts with no report flags and no external-laboratory data.
                ll_leletezo = 0;
                LB_OKE = true;
                IS_LELET = "";
                ls_idegen = "";
                ls_bakter = "N";
                ls_rtf = "N";
                ls_pdf = "N";
                ll_idegen = 0;
                
                // Contains is used, so a line holding MSH| anywhere, not only at its start, counts
                // as a message header.
                if (dw_1.Rows[(int)ll_i]["szoveg"].ToString().Contains("MSH|"))
                {
                    // Step past the header, because the body starts on the next line; a header on
                    // the last line ends processing.
                    ll_i++;
                    LL_Y = 0;
                    dw_2.Clear();
                    if (ll_i >= dw_1.Rows.Count) break;

                    ll_id = 0;
                    ls_leletszov = "";
                    ls_valid = "";
                    ls_torles = "";
                    ls_note_decimal = "";
                    ls_egyseg_ = null;
                    
                    // The pre-scan starts at the same line with a separate cursor, so ll_i still
                    // points at the first body line for ProcessHL7Message.
                    ll_ii = ll_i;
                    lb_ellen = "I";
                    ls_ellen = "";
                    ls_kod = "";
                    ls_bakter_sz = "";
                    
                    // The fields are passed by ref under their own names, so the scan writes
                    // straight into the instance fields.
                    PreScanMessage(ref ll_ii, ref ls_ellen, ref lb_ellen, ref ls_bakter, ref ls_rtf, ref ls_pdf);
                    
                    // The scan stops on the next MSH line or one past the end, and stepping back
                    // leaves ll_ii on the message's last line. Example: header at row 0, body rows
                    // 1 to 4, next header at row 5; the scan ends at 5, which becomes 4.
                    ll_ii--;
                    // A message with an unknown segment type and no report is written whole to a
                    // timestamped hiba file and skipped. ll_i jumps to the message's last line, so
                    // the increment below reaches the next header.
                    if (ls_bakter != "I" && lb_ellen != "I")
                    {
                        lbl_szoveg = lbl_ures;
                        lbl_szoveg = System.Text.Encoding.Default.GetBytes(ls_ellen);
                        // The name has seconds precision, so rejected messages in the same second
                        // share one name and WriteAllBytes keeps only the later one.
                        File.WriteAllBytes(is_log_path + "hiba" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".log", lbl_szoveg);
                        ll_i = ll_ii;
                    }
                    
                    // A report message is processed even when it contains unknown segment types.
                    if (ls_bakter == "I")
                        lb_ellen = "I";
                        
                    if (lb_ellen == "I")
                    {
                        ProcessHL7Message();
                    }
                }
                // After ProcessHL7Message, ll_i sits on the message's last line, so this increment
                // moves it to the next header.
                ll_i++;
            }
            // All work above runs synchronously; the returned task is already complete.
            return Task.CompletedTask;
        }

        /// <summary>
        /// Walks one message from ll_ii to the line before the next MSH. It collects the text into
        /// ls_ellen, sets lb_ellen to "N" when a line does not start with an accepted segment type,
        /// and sets the report flags from OBX codes. Being a do-while, it reads at least one line
        /// even when ll_ii already sits on an MSH line.
        /// </summary>
        private void PreScanMessage(ref decimal ll_ii, ref string ls_ellen, ref string lb_ellen, ref string ls_bakter, ref string ls_rtf, ref string ls_pdf)
        {
            do
            {
                if (ll_ii >= dw_1.Rows.Count) break;
                
                // Lines are trimmed here, so leading spaces do not hide the segment type.
                string ls_ps = dw_1.Rows[(int)ll_ii]["szoveg"].ToString().Trim();
                ls_ellen += ls_ps + gs_mcr;
                
                string ls_b3 = ls_ps.Length >= 4 ? ls_ps.Substring(0, 4) : "";
                // A line shorter than four characters, an empty one included, fails this check and
                // marks the message invalid.
                if (ls_b3 != "ZW1|" && ls_b3 != "ZF1|" && ls_b3 != "MSA|" && 
                    ls_b3 != "OBR|" && ls_b3 != "OBX|" && ls_b3 != "MSH|" && 
                    ls_b3 != "NTE|" && ls_b3 != "EVN|" && ls_b3 != "ORC|")
                {
                    lb_ellen = "N";
                }
                
                if (ls_ps.Length >= 3 && ls_ps.Substring(0, 3) == "OBX")
                {
                    // Once an RTF code has been seen, ls_kod is no longer refreshed, so later OBX
                    // lines keep matching the first branch below.
                    if (ls_rtf != "I") 
                        ls_kod = ParseSegmentField(ls_ps, 3, 0);
                    
                    // The RTF code is matched with Contains, while the PDF and bakter codes need
                    // an exact match.
                    if (ls_kod.Contains("FL_RTFTEXT"))
                    {
                        ls_bakter = "I";
                        ls_rtf = "I";
                    }
                    else if (ls_kod == "HL7_MEXACO-PDF")
                    {
                        ls_bakter = "I";
                        ls_pdf = "I";
                    }
                    else if (ls_kod == "baktaber")
                    {
                        ls_bakter = "I";
                    }
                }
                
                ll_ii++;
            } while (ll_ii < dw_1.Rows.Count && !dw_1.Rows[(int)ll_ii]["szoveg"].ToString().Contains("MSH|"));
        }

        /// <summary>
        /// Parse HL7 segment field
        /// </summary>
        private string ParseSegmentField(string segment, int fieldIndex, int componentIndex)
        {
            // Splits on '|' and, when asked, on '^'. fieldIndex counts from the segment name at 0;
            // componentIndex 0 returns the whole field and is otherwise 1-based. Example: for
            // "OBX|1|NM|GLU^Glucose", field 3 gives "GLU^Glucose", component 1 "GLU", component 2
            // "Glucose" and component 3 "". Out-of-range or negative indexes give "" instead of
            // throwing.
            try
            {
                if (string.IsNullOrEmpty(segment)) return "";
                
                var fields = segment.Split('|');
                if (fieldIndex >= fields.Length) return "";
                
                var field = fields[fieldIndex];
                if (componentIndex == 0) return field;
                
                var components = field.Split('^');
                int actualIndex = componentIndex - 1;
                if (actualIndex < 0 || actualIndex >= components.Length) return "";
                
                return components[actualIndex];
            }
            catch
            {
                return "";
            }
        }
        #endregion
        #region process
        /// <summary>
        /// Process HL7 message
        /// </summary>
        private void ProcessHL7Message()
        {
            // Walks the message body from ll_i up to the next MSH and hands each segment to its
            // handler by its first three characters; MSH, MSA, EVN and unknown types are passed
            // over.
            do
            {
                if (ll_i >= dw_1.Rows.Count) break;
                
                string ls_szoveg = dw_1.Rows[(int)ll_i]["szoveg"].ToString();
                // A line containing !!STORNO in any letter case is treated as empty, so it is
                // neither handled nor recorded in ls_last.
                if (ls_szoveg.ToUpper().Contains("!!STORNO")) ls_szoveg = "";
                
                if (!string.IsNullOrEmpty(ls_szoveg))
                {
                    string ls_ini = ls_szoveg.Length >= 3 ? ls_szoveg.Substring(0, 3) : "";
                    
                    switch (ls_ini)
                    {
                        case "ZF1":
                            ProcessZF1Segment(ls_szoveg);
                            break;
                        case "ZW1":
                            // ZW1 needs a request, so it is handled only after an earlier segment
                            // of the same message has set ll_id above 0.
                            if (ll_id > 0) ProcessZW1Segment(ls_szoveg);
                            break;
                        case "ORC":
                            ProcessORCSegment(ls_szoveg);
                            break;
                        case "OBR":
                            ProcessOBRSegment(ls_szoveg);
                            break;
                        case "OBX":
                            ProcessOBXSegment(ls_szoveg);
                            break;
                        case "NTE":
                            ProcessNTESegment(ls_szoveg);
                            break;
                    }
                    
                    // Recorded after the handler runs, so an NTE handler sees the type of the
                    // segment before it.
                    ls_last = ls_ini;
                }
                
                ll_i++;
            } while (ll_i < dw_1.Rows.Count && !dw_1.Rows[(int)ll_i]["szoveg"].ToString().Contains("MSH|"));
            
            // The loop ends on the next header or past the end; stepping back keeps the outer
            // loop's increment from skipping that header.
            ll_i--;
            // Nothing is stored when no segment produced a positive request id.
            if (ll_id > 0) StoreResultsInDatabase();
        }

        /// <summary>
        /// Process ZF1 segment
        /// </summary>
        private void ProcessZF1Segment(string ls_szoveg)
        {
            ll_id0 = 0;
            // Only the first nine characters of field 2 are read: "1234567890123" becomes
            // 123456789. A non-numeric value leaves ll_id as it was.
            string request_id_text = ParseSegmentField(ls_szoveg, 2, 0);
            if (request_id_text.Length > 9)
                request_id_text = request_id_text.Substring(0, 9);
                
            if (decimal.TryParse(request_id_text, out decimal result_id))
                ll_id = result_id;

            ls_id = ll_id.ToString();
            // The number is treated as a sample id and replaced by its request id when NAPIBETEG
            // has one; otherwise it is kept as the request id itself.
            decimal found_id = decimal.Parse(GetRequestIdFromDatabase(ls_id));
            if (found_id > 0)
                ll_id = found_id;
            ll_hrequid = ll_id;
        }

        /// <summary>
        /// Process ZW1 segment (Interventions)
        /// </summary>
        private void ProcessZW1Segment(string ls_szoveg)
        {
            // Field 2 is the intervention code and field 3 the quantity; a quantity that does not
            // parse keeps ll_menny from the previous ZW1.
            ls_beav = ParseSegmentField(ls_szoveg, 2, 0);
            string quantity_text = ParseSegmentField(ls_szoveg, 3, 0);
            if (decimal.TryParse(quantity_text, out decimal result_menny))
            {
                ll_menny = result_menny;
            }

            // Only a code matching an active _BEAV row, which gives an id above 0, is recorded
            // against the current request.
            decimal ll_beids = decimal.Parse(GetInterventionId(ls_beav));
            if (ll_beids>0) 
                InsertIntervention(ll_menny, ll_beids, ll_id);
        }

        /// <summary>
        /// Process ORC segment (Order/Request)
        /// </summary>
        private void ProcessORCSegment(string ls_szoveg)
        {
            ll_id0 = 0;
            // Same as ZF1 but reads component 1 of field 2: "12345^X" gives 12345, also cut to
            // nine characters.
            string request_id_text = ParseSegmentField(ls_szoveg, 2, 1);
            if (request_id_text.Length > 9)
                request_id_text = request_id_text.Substring(0, 9);
                
            if (decimal.TryParse(request_id_text, out decimal result_id))
                ll_id = result_id;

            ls_id = ll_id.ToString();
            decimal found_id = decimal.Parse(GetRequestIdFromDatabase(ls_id));
            if (found_id > 0)
                ll_id = found_id;
            ll_hrequid = ll_id;
        }

        /// <summary>
        /// Process OBR segment (Observation)
        /// </summary>
        private void ProcessOBRSegment(string ls_szoveg)
        {
            // When the OBR_ID parameter is "I", field 2 sets the request id directly, without the
            // NAPIBETEG lookup used for ZF1 and ORC. A missing parameter reads as null and skips
            // this.
            if (GetSystemParameter("OBR_ID")=="I"){
                string request_id_text = ParseSegmentField(ls_szoveg, 2, 0);
                if (decimal.TryParse(request_id_text, out decimal result_id))
                    ll_id = result_id;

                ls_id = ll_id.ToString();
            }
            // Only a value of 14 or more characters is used. Characters 1-4 give the year, 5-6 the
            // month, 7-8 the day, 9-10 the hour and 11-12 the minute; seconds are set to 0.
            ls_datum = ParseSegmentField(ls_szoveg, 22, 0);
            
            // Kept for the final-status check in FinalizeResult.
            ls_final = ParseSegmentField(ls_szoveg, 25, 0);

            if (!string.IsNullOrEmpty(ls_datum) && ls_datum.Length >= 14)
            {
                try
                {
                    var year = ls_datum.Substring(0, 4);
                    var month = ls_datum.Substring(4, 2);
                    var day = ls_datum.Substring(6, 2);
                    var hour = ls_datum.Substring(8, 2);
                    var minute = ls_datum.Substring(10, 2);

                    LDT_MA = new DateTime(
                        int.Parse(year), int.Parse(month), int.Parse(day),
                        int.Parse(hour), int.Parse(minute), 0
                    );
                }
                catch
                {
                    // Digits that do not form a valid date fall back to the current time; a value
                    // shorter than 14 characters leaves LDT_MA unchanged.
                    LDT_MA = DateTime.Now;
                }
            }
            // Component 1 of field 32 is looked up among active KEZELO login codes; when
            // ll_leletezo ends up 0, FinalizeResult uses il_leletezo instead.
            ls_leletezo = ParseSegmentField(ls_szoveg, 32, 1);
            ll_leletezo = decimal.Parse(GetValidatorIdFromCode(ls_leletezo));
        }

        /// <summary>
        /// Process OBX segment (Observation/Result)
        /// </summary>
        private void ProcessOBXSegment(string ls_szoveg)
        {
            // Field 3 is read as the code with component 2 as the name, field 5 as the value, 6
            // the unit, 7 the reference range and 8 the flag.
            LL_Y = dw_2.Rows.Count;
            
            ls_kod = ParseSegmentField(ls_szoveg, 3, 0);
            ls_nev = ParseSegmentField(ls_szoveg, 3, 2);
            ls_egyseg = ParseSegmentField(ls_szoveg, 6, 0);
            ls_egyseg_ = ls_egyseg;
            ls_refa = ParseSegmentField(ls_szoveg, 7, 0);
            ls_jel = ParseSegmentField(ls_szoveg, 8, 0);

            // Every OBX except VALID and TORLES becomes a dw_2 row, including RTF, PDF and bakter
            // ones, so a report message usually reaches ProcessIndividualResults as well.
            if (ls_kod != "VALID" && ls_kod != "TORLES")
            {
                DataRow dr = dw_2.NewRow();
                dr["kod"] = ParseSegmentField(ls_szoveg, 3, 0);
                dr["megnev"] = ParseSegmentField(ls_szoveg, 3, 2);
                dr["ertek"] = ParseSegmentField(ls_szoveg, 5, 0);
                dr["egyseg"] = ParseSegmentField(ls_szoveg, 6, 0);
                dr["referencia"] = ParseSegmentField(ls_szoveg, 7, 0);
                dr["JEL"] = ParseSegmentField(ls_szoveg, 8, 0);
                dr["megj"] = "";
                dw_2.Rows.Add(dr);
            }
            // Splits the range at the first hyphen: "3.5-5.1" gives ls_refa "3.5" and ls_reff
            // "5.1", while a negative lower bound such as "-1-2" gives "" and "1-2".
            // ProcessIndividualResults splits the stored rows again.
            if (!string.IsNullOrEmpty(ls_refa) && ls_refa.Contains("-"))
            {
                int pos = ls_refa.IndexOf('-');
                ls_reff = ls_refa.Substring(pos+1);
                ls_refa = ls_refa.Substring(0,pos);
            }
            else
            {
                ls_reff = "";
            }

            if (ls_kod == "VALID") 
            {
                // Kept as "name: value"; NTE lines that follow are appended on new lines.
                ls_valid = ParseSegmentField(ls_szoveg, 3, 2) + ": " + ParseSegmentField(ls_szoveg, 5, 0);
            }
            else if (ls_kod == "TORLES") 
            {
                ls_torles = ParseSegmentField(ls_szoveg, 3, 2) + ": " + ParseSegmentField(ls_szoveg, 5, 0);
            }
            else if (ls_szoveg.Contains("FL_RTFTEXT")) 
            {
                ls_leletszov = ParseSegmentField(ls_szoveg, 5, 0);
                ls_leletszov = ls_leletszov.Replace("~Ł", "").Replace("~ú", "");
                ls_leletszov = ConvertFromRtf(ls_leletszov);
                // ls_rtf_szoveg keeps the converted RTF after ls_leletszov is cleared, for the
                // LELETSZOV and LELETSZOV_RTF inserts in StoreTextResult.
                ls_rtf_szoveg = ls_leletszov;
                ls_bakter = "I";
                ls_rtf = "I";
            }
            else if (ls_szoveg.Contains("HL7_MEXACO-PDF")) 
            {
                ProcessPDFResult(ls_szoveg);
            }
            else if (ls_kod == "baktaber" && ls_rtf != "I" && ls_pdf != "I") 
            {
                // Without RTF or PDF, the bakter text is the main report. Everything from field 5
                // on is rejoined with '|', so pipes inside the text survive, and '~' becomes a
                // line break.
                ls_leletszov = ParseSegmentFieldFordecimalText(ls_szoveg, 5);
                ls_leletszov = ls_leletszov.Replace("~", gs_mcr);
                ls_bakter = "I";
            }
            else if (ls_kod == "baktaber" && (ls_rtf == "I" || ls_pdf == "I")) 
            {
                // With an RTF or PDF report present, only field 5 is kept, as the separate
                // ls_bakter_sz text.
                ls_bakter_sz = ParseSegmentField(ls_szoveg, 5, 0);
                ls_bakter_sz = ls_bakter_sz.Replace("~", gs_mcr);
                ls_bakter = "I";
            }
        }

        /// <summary>
        /// Process NTE segment (Notes)
        /// </summary>
        private void ProcessNTESegment(string ls_szoveg)
        {
            // Field 3 carries the note text.
            string note = ParseSegmentField(ls_szoveg, 3, 0);
            
            // Only an NTE directly after OBR extends the report text, with no separator. ls_last
            // becomes "NTE" after the first note, so a second note falls to the branches below.
            if (ls_last == "OBR") {
                ls_leletszov += note;
            } else if (ls_kod == "VALID") {
                ls_valid += gs_mcr + note;
            } else if (ls_kod == "TORLES") {
                ls_torles += gs_mcr + note;
            } else if (dw_2.Rows.Count > 0) {
                int rowIndex = dw_2.Rows.Count - 1;
                dw_2.Rows[rowIndex]["megj"] = note;
            }
            
            ls_note_decimal = note;
            ls_note_decimal = ls_note_decimal.Replace("~", Environment.NewLine);
        }
        #endregion
        #region store
        /// <summary>
        /// Store results in database
        /// </summary>
        private void StoreResultsInDatabase()
        {
            ParseDecimal(ls_refa);
            ParseDecimal(ls_reff);
            
            // Reset before storing; ProcessIndividualResults may clear them.
            LB_OKE = true;
            LB_NEW = true;
            ll_idegen = 0;

            // The request must exist in VIZSKER; otherwise nothing of the message is stored, and
            // only ZW1 inserts made while reading remain.
            var requestInfo = GetRequestInfo(ll_id);
            if (requestInfo == null) {
                requestInfo = GetRequestInfo(ll_id);
            }
            if (requestInfo != null)
            {
                // The ids come from the request: ll_egyseg selects fractions and ll_kero picks the
                // communication address for external results.
                ll_id = requestInfo.VizskerID;
                ll_idegen = requestInfo.IdegenID;
                ll_kero = requestInfo.EgyIdEgyseg;
                ll_egyseg = requestInfo.IdEgyseg;

                if (ls_bakter == "I")
                {
                    if (gi_user == 0)
                    {
                        // decimal.Parse throws when DefaultUserId is missing or not a number; the
                        // value then stays in gi_user for the rest of the input.
                        gi_user = decimal.Parse(_configuration["DefaultUserId"]);
                    }
                        
                    // PDF and text are stored independently, so a PDF with accompanying text
                    // stores both.
                    if (!string.IsNullOrEmpty(ls_leletszov) || ls_pdf == "I")
                    {
                        if (ls_pdf == "I")
                            StorePDFResult();
                        if (!string.IsNullOrEmpty(ls_leletszov))
                            StoreTextResult();
                    }
                }
                // Numeric results are stored for plain messages and for reports that also have
                // result rows. A plain message with no rows clears LB_OKE and is therefore not
                // finalized.
                if (ls_bakter=="N" || (ls_bakter=="I" && dw_2.Rows.Count>0))
                {
                    if (dw_2.Rows.Count > 0)
                        ProcessIndividualResults();
                    else
                        LB_OKE = false;

                    // VALID and TORLES texts go after any report text. StoreTextResult has already
                    // emptied ls_leletszov, so for a report message it holds only those texts
                    // here.
                    AddMetadataToResult();
                    if (!string.IsNullOrEmpty(ls_leletszov) && LB_OKE)
                        StoreResultText();
                }
                
                // Finalization runs only while no step has cleared LB_OKE.
                if (LB_OKE)
                    FinalizeResult();
            }
        }
        private void AddMetadataToResult()
        {
            // Example: report "abc" with ls_valid "V: ok" gives "abc", a line break, "V: ok" and
            // another line break; with no report text, the leading break is left out.
            if (!string.IsNullOrEmpty(ls_valid))
            {
                if (!string.IsNullOrEmpty(ls_leletszov)) ls_leletszov += gs_mcr;
                ls_leletszov += ls_valid + gs_mcr;
            }
            if (!string.IsNullOrEmpty(ls_torles))
            {
                if (!string.IsNullOrEmpty(ls_leletszov)) ls_leletszov += gs_mcr;
                ls_leletszov += ls_torles + gs_mcr;
            }
        }

        private void StoreResultText()
        {
            // Replaces every LELETSZOV row of the request with one placeholder row and then writes
            // the UTF-8 bytes into it. The insert must come first because UpdateDocumentBlob only
            // updates an existing row.
            lbl_szoveg = Encoding.UTF8.GetBytes(ls_leletszov);
            DeleteResultText(ll_id);
            InsertResultTextSimple(ll_id);
            UpdateDocumentBlob(ls_leletszov, ll_id, "LELETSZOVV", lbl_szoveg);
        }

        private void InsertResultTextSimple(decimal requestId)
        {
            try
            {
                // The '.' in SZOVEG only creates the row; the real text goes into SZOVEG_NEW
                // afterwards. A failure is printed and swallowed, and UpdateDocumentBlob then logs
                // that it found no row.
                Db.Database.ExecuteSqlRaw(
                    "INSERT INTO LELETSZOV (FI_VIZSKER, SZOVEG) VALUES ({0}, '.')", 
                    requestId);
            }
            catch (Exception ex)
            {
                LogError(true, "Insert result text (simple) error: " + ex.Message);
            }
        }

        private void FinalizeResult()
        {
            // Reads back the szoveg_rtf column that InsertResultText writes; when only
            // StoreResultText has run, that column can be empty.
            IS_LELET = "";
            IS_LELET = GetFormattedResult(ll_id);
            // Without a validator from OBR, the instance default il_leletezo is used.
            if (ll_leletezo == 0)
            {
                ll_leletezo = il_leletezo;
            }

            // Nothing further happens unless there is formatted text or the message is a report.
            if (!string.IsNullOrEmpty(IS_LELET) || ls_bakter == "I")
            {
                UpdatePatientRecord(ll_id);
                // The request gets the OBR time as its completion date. LDT_MA is moved to the
                // current time only afterwards, and that time is stamped on the released sequence
                // number.
                UpdateRequestStatus(ll_id, LDT_MA, ll_leletezo);
                LDT_MA = DateTime.Now;
                ReleaseSequenceNumber(ll_id, LDT_MA);
                
                // With is_halas "I", a document is stored only when OBR field 25 is F in either
                // case; otherwise one is stored every time.
                if (is_halas == "I")
                {
                    if (ls_final.ToUpper() == "F")
                    {
                        // A report with no formatted text falls back to its separate bakter text.
                        if (ls_bakter == "I" && !string.IsNullOrEmpty(ls_bakter_sz) && 
                            string.IsNullOrEmpty(IS_LELET))
                            IS_LELET = ls_bakter_sz;
                        StoreDocument(ll_id, IS_LELET);
                        FinalizeDocument(ll_id);
                        GeneratePDF(ll_id);
                    }
                }
                else
                {
                    if (ls_bakter == "I" && !string.IsNullOrEmpty(ls_bakter_sz) && 
                        string.IsNullOrEmpty(IS_LELET))
                        IS_LELET = ls_bakter_sz;
                        
                    StoreDocument(ll_id, IS_LELET);
                    // FinalizeDocument runs only when no earlier result was replaced.
                    if (LB_NEW) FinalizeDocument(ll_id);
                }

                // External data is written only when results were collected for a request that has
                // an external id.
                if (!string.IsNullOrEmpty(ls_idegen) && ll_idegen > 0)
                {
                    SendToExternalLaboratory(ll_idegen, ls_idegen, ll_kero);
                }
            }
        }
        public string GetFormattedResult(decimal reqId)
        {
            // Returns szoveg_rtf of the first LELETSZOV row of the request, or null when there is
            // none.
            return Db.LELETSZOV
                .Where(w => w.FI_VIZSKER == reqId)
                .Select(s => s.szoveg_rtf)
                .FirstOrDefault();
        }
        /// <summary>
        /// Writes resultText as a document of the request. With the default documentId of 0, empty
        /// text does nothing, and non-empty text either extends the request's existing "V" document
        /// or creates a new one. Errors, including a failed SaveChanges rethrown by the inner
        /// catch, are printed by the outer catch and not passed on.
        /// </summary>
        private void StoreDocument(decimal requestId, string resultText, decimal documentId = 0, string documentType = "VG")
        {
            try
            {
                DateTime currentDate = DateTime.Now;
                bool documentExists = documentId > 0;
                
                if (string.IsNullOrEmpty(resultText) && documentExists)
                {
                    // Only with an explicit document id does empty text delete that document.
                    Db.Database.ExecuteSqlRaw("DELETE FROM DOKUMENTUM WHERE ID_DOKUMENTUM = {0}", documentId);
                    DocumentNaplo(requestId, documentExists, resultText, documentId, documentType);
                }
                else if (!string.IsNullOrEmpty(resultText))
                {
                    byte[] encryptedDoc = As.EncryptDocument(resultText);
                    
                    if (documentExists)
                    {
                        // UpdateDocumentText returns false only when its statement threw.
                        if (UpdateDocumentText(resultText, documentId))
                        {
                            DocumentNaplo(requestId, documentExists, resultText, documentId, documentType);
                        }
                        else
                        {
                            LogError(true, "Nem sikerült a szöveg rögzítése. (1)");
                        }
                    }
                    else
                    {
                        // Type "VG" is stored as "V". A request that already has a V document gets
                        // the new text appended to it instead of a second document.
                        if (documentType == "VG")
                        {
                            documentType = "V";
                            decimal? existingDocId = Db.DOKUMENTUM
                                .Where(d => d.TABLAID == requestId && d.DOKUTIPUS == "V")
                                .Select(d => d.ID_DOKUMENTUM)
                                .FirstOrDefault();
                                
                            // FirstOrDefault gives 0 or null when nothing matches, and the > 0
                            // test treats both as no document.
                            if (existingDocId.HasValue && existingDocId > 0)
                            {
                                string existingText = GetDocumentText(existingDocId.Value);
                                if (!string.IsNullOrEmpty(existingText))
                                {
                                    // Example: existing "A" and new "B" become "A", a space, a
                                    // line break and "B".
                                    resultText = existingText + " " + gs_mcr + resultText;
                                }
                                
                                if (UpdateDocumentText(resultText, existingDocId.Value))
                                {
                                    DocumentNaplo(requestId, documentExists, resultText, documentId, documentType);
                                }
                                else
                                {
                                    LogError(true, "Nem sikerült a hozzáfűzött szöveg tárolása!");
                                }
                                // Returning here means no new document is created.
                                return;
                            }
                        }
                        
                        DOKUMENTUM newDoc = new DOKUMENTUM();
                        newDoc.TABLAID = requestId;
                        newDoc.FI_KEZELO = ll_leletezo;
                        // Only the first letter of the type is stored, and an empty type becomes
                        // "V".
                        newDoc.DOKUTIPUS = documentType.Length > 0 ? documentType.Substring(0, 1) : "V";
                        newDoc.MODDATUM = currentDate;
                        
                        try
                        {
                            Db.DOKUMENTUM.Add(newDoc);
                            fe.As.DbLog("DOKUMENTUM|" + newDoc.ID_DOKUMENTUM.ToString(), "ADD", JsonConvert.SerializeObject(newDoc), "StoreDokumentum");
                            Db.SaveChanges(); 
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                        
                        // The id is read from the entity after SaveChanges; 0 means none was
                        // assigned, and then only an error is printed.
                        decimal newDocId = newDoc.ID_DOKUMENTUM;
                        if (newDocId > 0)
                        {
                            Db.Database.ExecuteSqlRaw(
                                "UPDATE DOKUMENTUM SET SZOVEG = '1' WHERE ID_DOKUMENTUM = {0}", 
                                newDocId);

                            if (UpdateDocumentText(resultText, newDocId))
                            {
                                DocumentNaplo(requestId, documentExists, resultText, newDocId, documentType);
                            }
                            else
                            {
                                LogError(true, "Nem sikerült a tárolt szöveg aktualizálása. (2)");
                            }
                        }
                        else
                        {
                            LogError(true, "Nem sikerült a tárolt szöveg aktualizálása. (4)");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogError(true, "StoreDocument error: " + ex.Message);
            }
        }

        private bool UpdateDocumentText(string text, decimal documentId)
        {
            try
            {
                byte[] encryptedText = As.EncryptDocument(text);
                // CRYPT is "NONE" for text of eight characters or fewer, which EncryptDocument leaves
                // plain, and "AES256" otherwise, so "negatív" (7) gives "NONE".
                string cryptValue = text.Length <= 8 ? "NONE" : "AES256";
                
                // Returns true whenever the statement runs, even when no row has that id.
                Db.Database.ExecuteSqlRaw(
                    "UPDATE DOKUMENTUM SET SZOVEG_NEW = {0}, CRYPT = {1}, TIPUS = 'U' WHERE ID_DOKUMENTUM = {2}",
                    encryptedText, cryptValue, documentId);
                return true;
            }
            catch (Exception ex)
            {
                LogError(true, "UpdateDocumentText error: " + ex.Message);
                return false;
            }
        }

        private string GetDocumentText(decimal documentId)
        {
            try
            {
                var doc = Db.DOKUMENTUM
                    .Where(w => w.ID_DOKUMENTUM == documentId)
                    .Select(s => new { s.SZOVEG_NEW, s.CRYPT })
                    .FirstOrDefault();
                byte[] encryptedData = doc?.SZOVEG_NEW;

                if (encryptedData != null && encryptedData.Length > 0)
                {
                    // Text is read back as its CRYPT says (a short one is plain); an empty or missing
                    // blob yields "".
                    return As.GetDoksi(encryptedData, doc.CRYPT);
                }
                return "";
            }
            catch (Exception ex)
            {
                // Errors go to error.log, not the console, and read as empty text, so
                // StoreDocument then stores the new text alone.
                LogError(false, "GetDocumentText error: " + ex.Message);
                return "";
            }
        }

        private decimal GetLastInsertedDocumentId()
        {
            try
            {
                // IDENT_CURRENT gives the last identity value generated for the table in any
                // session or scope; any error gives 0.
                return Db.Database.SqlQueryRaw<decimal>(
                    "SELECT IDENT_CURRENT('DOKUMENTUM')").AsEnumerable().FirstOrDefault();
            }
            catch
            {
                return 0;
            }
        }

        private void DocumentNaplo(decimal tableId, bool existed, string text, decimal documentId, string documentType)
        {
        }
        #endregion
        #region kórtörténethez
        /// <summary>
        /// Creates a closed HISTORY entry of type J for the request's patient, then a JAROBETEG row
        /// with the same id. Returns false when the request or its patient is missing, when id
        /// allocation gives 0 or less, or when any step throws.
        /// </summary>
        private bool CreateNewHistory(decimal vizskerRequestId, ref decimal historyId, decimal kezeloId)
        {
            try
            {
                var vizskerData = Db.VIZSKER
                    .Where(v => v.ID_VIZSKER == vizskerRequestId)
                    .Select(v => new
                    {
                        ID_BETEG = v.ID_BETEG,
                        EGY_ID_EGYSEG = v.EGY_ID_EGYSEG,
                        ID_EGYSEG = v.ID_EGYSEG,
                        MINTA_DATUM = v.MINTA_DATUM
                    })
                    .FirstOrDefault();

                if (vizskerData == null || vizskerData.ID_BETEG == null)
                    return false;

                decimal newHistoryId = As.GetIdOszto("HISTORY", "ID_HISTORY");
                if (newHistoryId <= 0)
                {
                    LogError(true, "Nem sikerült új HISTORY ID-t generálni");
                    return false;
                }

                // The unit prefers EGY_ID_EGYSEG over ID_EGYSEG. Operator fields use gi_user when
                // set and kezeloId otherwise, while the doctor and closer fields stay null when
                // kezeloId is 0.
                var newHistory = new HISTORY
                {
                    ID_HISTORY = newHistoryId,
                    FI_BETEG = vizskerData.ID_BETEG.Value,
                    FI_EGYSEG = vizskerData.EGY_ID_EGYSEG ?? vizskerData.ID_EGYSEG,
                    FI_KEZELOORVOS = kezeloId > 0 ? kezeloId : (decimal?)null,
                    FI_KEZELO = gi_user > 0 ? gi_user : kezeloId,
                    FI_FELVIVO = gi_user > 0 ? gi_user : kezeloId,
                    HISTTIPUS = "J",
                    HISTLEZARVA = "I",
                    MODDATUM = DateTime.Now,
                    ERKEZESIDO = vizskerData.MINTA_DATUM,
                    TAVOZASIDO = DateTime.Now,
                    FI_LEZARO = kezeloId > 0 ? kezeloId : (decimal?)null,
                    PUBLIKALANDO = "N",
                    PUBLIKALT = "N"
                };

                Db.HISTORY.Add(newHistory);
                fe.As.DbLog("HISTORY|" + newHistoryId.ToString(),"INSERT"
                    , JsonConvert.SerializeObject(newHistory),"CreateNewHistory");
                // The history is saved before the JAROBETEG row. If the second save fails, the
                // history stays and historyId is already set, though false is returned.
                Db.SaveChanges();

                historyId = newHistory.ID_HISTORY;

                var newJarobeteg = new JAROBETEG
                {
                    IF_JAROBETEG = newHistory.ID_HISTORY,
                    NAPLOSZAM = 0,
                    FI_KEZELO = gi_user > 0 ? gi_user : kezeloId,
                    MODDATUM = DateTime.Now
                };

                Db.JAROBETEG.Add(newJarobeteg);
                fe.As.DbLog("JAROBETEG|" + newJarobeteg.IF_JAROBETEG.ToString(),"INSERT"
                    , JsonConvert.SerializeObject(newJarobeteg),"CreateNewHistory");
                Db.SaveChanges();

                return true;
            }
            catch (Exception ex)
            {
                LogError(true, "CreateNewHistory error: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Hands out the next journal number of a unit for the year of date, kept in
        /// EGYSEG_NAPLOSZAM with one row per unit and year.
        /// </summary>
        private decimal GetNaploszam(decimal egysegId, DateTime date, string tipus)
        {
            try
            {
                int evszam = date.Year;
                DateTime ldt_kezd = new DateTime(evszam, 1, 1, 0, 0, 0);
                DateTime ldt_vege = new DateTime(evszam, 12, 31, 23, 59, 59);

                var naplo = Db.EGYSEG_NAPLOSZAM
                    .Where(n => n.IF_EGYSEG == egysegId && n.EVSZAM == evszam)
                    .FirstOrDefault();

                // The first call in a year creates the row with NAPLO 1 and returns 1, whatever
                // the type.
                if (naplo == null)
                {
                    var new_naplo = new EGYSEG_NAPLOSZAM
                    {
                        IF_EGYSEG = egysegId,
                        EVSZAM = evszam,
                        NAPLO = 1,
                        TEMASZAM = 1
                    };
                    Db.EGYSEG_NAPLOSZAM.Add(new_naplo);
                    fe.As.DbLog("EGYSEG_NAPLOSZAM|" + new_naplo.IF_EGYSEG.ToString(),"INSERT"
                        , JsonConvert.SerializeObject(new_naplo),"GetNaploszam");
                    Db.SaveChanges();
                    return 1;
                }

                // Types J, D and E take a new number: the counter is raised and saved, and if a
                // JAROBETEG of the same unit arriving that year already has it, the method calls
                // itself again. Example: counter 41 becomes 42; if 42 is taken, the next call
                // yields 43. Each taken number adds one recursive call and one saved increment.
                if (tipus == "J" || tipus == "D" || tipus == "E")
                {
                    naplo.NAPLO = naplo.NAPLO + 1;
                    fe.As.DbLog("EGYSEG_NAPLOSZAM|" + naplo.IF_EGYSEG.ToString(),"UPDATE"
                        , JsonConvert.SerializeObject(naplo),"GetNaploszam");
                    Db.SaveChanges();

                    decimal ll_naplo = naplo.NAPLO;
                    
                    var jarobetegExists = Db.JAROBETEG
                        .Join(Db.HISTORY, j => j.IF_JAROBETEG, h => h.ID_HISTORY, (j, h) => new { j, h })
                        .Where(jh => jh.h.ERKEZESIDO >= ldt_kezd && 
                                    jh.h.ERKEZESIDO <= ldt_vege &&
                                    jh.j.NAPLOSZAM == ll_naplo &&
                                    jh.h.FI_EGYSEG == egysegId)
                        .Select(jh => jh.j.IF_JAROBETEG)
                        .FirstOrDefault();

                    if (jarobetegExists == 0)
                    {
                        return ll_naplo;
                    }
                    else
                    {
                        return GetNaploszam(egysegId, date, tipus);
                    }
                }

                // Other types read the current number without raising it.
                return naplo.NAPLO;
            }
            catch (Exception ex)
            {
                // Any error gives 0.
                LogError(true, "GetNaploszam error: " + ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Writes the IS_LELET text, not a parameter, as the HISTDOKUMENTUM text for the given
        /// history and description. Nothing happens when an id is 0 or less or the text is empty.
        /// </summary>
        private void TransferResultToPatientRecord(decimal vizskerRequestId, decimal historyId, decimal leirasId, string modosithato, decimal kezeloId, decimal sorsz)
        {
            try
            {
                if (historyId <= 0 || leirasId <= 0)
                    return;

                string leletszov = IS_LELET;

                if (string.IsNullOrEmpty(leletszov))
                    return;

                var existingDoc = Db.HISTDOKUMENTUM
                    .Where(h => h.FI_HISTORY == historyId && h.FI_LEIRAS == leirasId)
                    .FirstOrDefault();

                // An existing entry is overwritten only when modosithato is "I".
                if (existingDoc != null && modosithato != "I")
                    return;

                byte[] encryptedText = As.EncryptDocument(leletszov);
                // Uses the same CRYPT rule as UpdateDocumentText.
                string cryptValue = leletszov.Length <= 8 ? "NONE" : "AES256";

                if (existingDoc != null)
                {
                    existingDoc.SZOVEG_NEW = encryptedText;
                    existingDoc.CRYPT = cryptValue;
                    existingDoc.TIPUS = "U";
                    existingDoc.FI_KEZELO = kezeloId;
                    existingDoc.MODDATUM = DateTime.Now;
                    fe.As.DbLog("HISTDOKUMENTUM|" + historyId.ToString(),"UPDATE"
                        , JsonConvert.SerializeObject(existingDoc),"TransferResultToPatientRecord");
                }
                else
                {
                    decimal newHistDocId = As.GetIdOszto("HISTDOKUMENTUM", "ID_HISTDOKUMENTUM");
                    
                    var newHistDoc = new HISTDOKUMENTUM
                    {
                        ID_HISTDOKUMENTUM = newHistDocId,
                        FI_HISTORY = historyId,
                        FI_LEIRAS = leirasId,
                        TIPBELSOSRSZ = sorsz,
                        SZOVEG_NEW = encryptedText,
                        CRYPT = cryptValue,
                        TIPUS = "U",
                        FI_KEZELO = kezeloId,
                        MODDATUM = DateTime.Now
                    };
                    
                    Db.HISTDOKUMENTUM.Add(newHistDoc);
                    fe.As.DbLog("HISTDOKUMENTUM|" + newHistDocId.ToString(),"INSERT"
                        , JsonConvert.SerializeObject(newHistDoc),"TransferResultToPatientRecord");
                }
                
                // One save covers both the update path and the insert path.
                Db.SaveChanges();
            }
            catch (Exception ex)
            {
                LogError(false, "TransferResultToPatientRecord error: " + ex.Message);
            }
        }

        private void UpdateMainDiagnosis(decimal vizskerRequestId, decimal historyId)
        {
            try
            {
                if (historyId <= 0)
                    return;

                // Takes the newest diagnosis of the history by highest ID_DIAGNOZIS; 0 when there
                // is none, which leaves the history unchanged.
                decimal diagkod = Db.DIAGNOZIS
                    .Where(d => d.FI_HISTORY == historyId)
                    .OrderByDescending(d => d.ID_DIAGNOZIS)
                    .Select(d => d.DIAGKOD)
                    .FirstOrDefault();

                if (diagkod > 0)
                {
                    var history = Db.HISTORY
                        .Where(h => h.ID_HISTORY == historyId)
                        .FirstOrDefault();
                    
                    // A main diagnosis that is already set is never replaced.
                    if (history != null && history.FI_FO_BNO == null)
                    {
                        history.FI_FO_BNO = diagkod;
                        fe.As.DbLog("HISTORY|" + historyId.ToString(),"UPDATE"
                            , JsonConvert.SerializeObject(history),"UpdateMainDiagnosis");

                        Db.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                LogError(false, "UpdateMainDiagnosis error: " + ex.Message);
            }
        }
        #endregion
        private void SendToExternalSystem(decimal requestId)
        {
        }

        private void GeneratePDF(decimal requestId)
        {
        }

        private void SendToExternalLaboratory(decimal externalId, string data, decimal departmentId)
        {
            try
            {
                // The department's communication address, if any, goes into the file name together
                // with is_komm_intezet.
                string commEmail = GetDepartmentCommEmail(departmentId);
                
                lbl_kszoveg = System.Text.Encoding.UTF8.GetBytes(data);
                
                string outputPath;
                if (!string.IsNullOrEmpty(commEmail) && !string.IsNullOrEmpty(is_komm_intezet))
                {
                    // Example with address A, institute B and external id 77: IS_KOMM_PATH +
                    // "OUT\A#B#eredm77.txt"; if either part is missing, the name is
                    // "OUT\eredm77.txt". An existing file of that name is overwritten.
                    outputPath = IS_KOMM_PATH + "OUT\\" + commEmail + "#" + is_komm_intezet + "#eredm" + externalId.ToString() + ".txt";
                }
                else
                {
                    outputPath = IS_KOMM_PATH + "OUT\\eredm" + externalId.ToString() + ".txt";
                }
                
                System.IO.File.WriteAllBytes(outputPath, lbl_kszoveg);
                
                // Each sent block is also appended, under a time header, to a daily log in log\.
                // AppendAllBytes creates that folder when needed, while the OUT folder must
                // already exist or the write fails into the catch.
                string logMessage = "************ " + DateTime.Now.ToString() + " ***************" + gs_mcr + data;
                var logBytes = System.Text.Encoding.UTF8.GetBytes(logMessage);
                FileExtensions.AppendAllBytes(IS_KOMM_PATH + "log\\out" + DateTime.Today.ToString("yyyyMMdd") + ".log", logBytes);
                
                lbl_kszoveg = new byte[0];
            }
            catch (Exception ex)
            {
                LogError(true, "Send to external laboratory error: " + ex.Message);
            }
        }

        private string GetDepartmentCommEmail(decimal departmentId)
        {
            try
            {
                string commEmail = Db.EGYSEG_PLUSZ
                    .Where(e => e.IF_EGYSEG == departmentId)
                    .Select(e => e.KOMM_EMAIL)
                    .FirstOrDefault();
                    
                // A missing row, a null address and any error all give "".
                return commEmail ?? "";
            }
            catch
            {
                return "";
            }
        }

        private void UpdatePatientRecord(decimal requestId)
        {
            try
            {
                // Only the first NAPIBETEG row of the request gets JELZES "L", even if several
                // share it; when there is no row, nothing changes.
                var patientRecord = Db.NAPIBETEG
                    .Where(n => n.HREQUID == requestId)
                    .FirstOrDefault();
                    
                if (patientRecord != null)
                {
                    patientRecord.JELZES = "L";
                    fe.As.DbLog("NAPIBETEG|" + requestId.ToString(),"UPDATE"
                        , JsonConvert.SerializeObject(patientRecord),"UpdatePatientRecord");
                    Db.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                LogError(true, "Update patient record error: " + ex.Message);
            }
        }

        private void UpdateRequestStatus(decimal requestId, DateTime completionDate, decimal validatorId)
        {
            try
            {
                var request = Db.VIZSKER
                    .Where(v => v.ID_VIZSKER == requestId)
                    .FirstOrDefault();
                    
                if (request != null)
                {
                    request.MINTA_OK = "I";
                    request.ELVEGZ_DATUM = completionDate;
                    // A validator id of 0 sets FI_LEZARO to null.
                    request.FI_LEZARO = validatorId > 0 ? validatorId : (decimal?)null;
                    fe.As.DbLog("NAPIBETEG|" + requestId.ToString(),"UPDATE"
                        , JsonConvert.SerializeObject(request),"UpdateRequestStatus");
                    Db.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                LogError(true, "Update request status error: " + ex.Message);
            }
        }

        private void ReleaseSequenceNumber(decimal requestId, DateTime dateTime)
        {
            try
            {
                // The request's K_SORSZ selects the SORSZAMOSZTO row, which is marked free with
                // the given time. A missing request yields 0, and the update then targets SORSZAM
                // 0.
                decimal sequenceNumber = Db.VIZSKER
                    .Where(v => v.ID_VIZSKER == requestId)
                    .Select(v => v.K_SORSZ)
                    .FirstOrDefault();
                
                Db.Database.ExecuteSqlRaw(
                    "UPDATE SORSZAMOSZTO SET FOGLALT = 'N', DATUM = {0} WHERE SORSZAM = {1}",
                    dateTime, sequenceNumber);
            }
            catch (Exception ex)
            {
                LogError(true, "Release sequence number error: " + ex.Message);
            }
        }
        
        /// <summary>
        /// Get Request ID from specimen ID: the request (HREQUID) of the newest NAPIBETEG row with this
        /// sample id (HSAMPLEID), or "0" when there is none.
        /// </summary>
        private string GetRequestIdFromDatabase(string specId)
        {
            try
            {
                // Parsing or query errors are logged through LogTableInsert.
                decimal spec = decimal.Parse(specId);
                return Db.NAPIBETEG.Where(n => n.HSAMPLEID == spec).OrderByDescending(n => n.NBID).Select(n => n.HREQUID).FirstOrDefault().ToString();
            }
            catch (DbUpdateException dex)
            {
                fe.As.LogTableInsert("GetRequestId", "get", dex.InnerException == null ? dex.Message : dex.InnerException.Message, fe.As.GetKezelo());
                return fe.As.Cc("Nem található ilyen ID!");
            }
            catch (Exception ex)
            {
                fe.As.LogTableInsert("GetRequestId", "get", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return fe.As.Cc("Nem található ilyen ID!");
            }
        }
        
        /// <summary>
        /// Get intervention ID from code
        /// </summary>
        private string GetInterventionId(string interventionCode)
        {
            try
            {
                // The nullable cast makes Max return null when nothing matches, which becomes 0;
                // with several active rows for the code, the highest id wins.
                decimal intervention = Db._BEAV
                    .Where(w => w.BEAVKOD == interventionCode && w.BEAVERV == "I")
                    .Select(s => (decimal?)s.ID_BEAV).Max() ?? 0;

                return intervention.ToString();
            }
            catch (DbUpdateException dex)
            {
                fe.As.LogTableInsert("GetInterventionId", "get", dex.InnerException == null ? dex.Message : dex.InnerException.Message, fe.As.GetKezelo());
                return fe.As.Cc("Nem található ilyen ID!");
            }
            catch (Exception ex)
            {
                fe.As.LogTableInsert("GetInterventionId", "get", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return fe.As.Cc("Nem található ilyen ID!");
            }
        }
        
        /// <summary>
        /// Get validator ID from code
        /// </summary>
        private string GetValidatorIdFromCode(string validatorCode)
        {
            try
            {
                string ret;
                
                // Takes the first active KEZELO row with this login code.
                ret = Db.KEZELO
                    .Where(w => w.BELEPOKOD == validatorCode && w.AKTIVKEZELO == "I")
                    .Select(s => s.ID_KEZELO).FirstOrDefault().ToString();
                if (ret == null) ret = "1752";
                return ret;
            }
            catch (DbUpdateException dex)
            {
                fe.As.LogTableInsert("GetValidatorIdFromCode", "get", dex.InnerException == null ? dex.Message : dex.InnerException.Message, fe.As.GetKezelo());
                return fe.As.Cc("Nem található ilyen ID!");
            }
            catch (Exception ex)
            {
                fe.As.LogTableInsert("GetValidatorIdFromCode", "get", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return fe.As.Cc("Nem található ilyen ID!");
            }
        }
        
        /// <summary>
        /// Insert intervention into database
        /// </summary>
        private string InsertIntervention(decimal quantity, decimal interventionId, decimal requestId)
        {
            // Builds an AMBBEAV row that links the quantity and intervention to the request.
            // Returns "" on success, or the result of fe.As.Cc after LogTableInsert on failure.
            var ambBeav = new AMBBEAV();
            ambBeav.BEAVMENNY = quantity; 
            ambBeav.FI_KEZELO = gi_user; 
            ambBeav.IF_BEAV = interventionId;
            ambBeav.MODDATUM = ldt_most;
            ambBeav.FI_VIZSKER = requestId;
            try
            {
                Db.AMBBEAV.Add(ambBeav);
                fe.As.DbLog("AMBBEAV|" + ambBeav.IF_BEAV.ToString(),"INSERT"
                    , JsonConvert.SerializeObject(ambBeav),"InsertIntervention");
                Db.SaveChanges();
            }
            catch (DbUpdateException dex)
            {
                fe.As.LogTableInsert("InsertIntervention", "save", dex.InnerException == null ? dex.Message : dex.InnerException.Message, fe.As.GetKezelo());
                return fe.As.Cc("Nem sikerült a mentés!");
            }
            catch (Exception ex)
            {
                fe.As.LogTableInsert("InsertIntervention", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return fe.As.Cc("Nem sikerült a mentés!");
            }
            return "";
        }

        /// <summary>
        /// Get system parameter value
        /// </summary>
        private string GetSystemParameter(string paramName)
        {
            try
            {
                // Takes the first EGYSPARAM row with this name for any unit. A missing row gives
                // null and an error gives "", so callers comparing with "I" treat both as off.
                return Db.EGYSPARAM
                    .Where(w => w.IF_PARAM == paramName)
                    .Select(s => s.Egysparam)
                    .FirstOrDefault();
            }
            catch
            {
                return ""; 
            }
        }

        /// <summary>
        /// Format data for external laboratory communication
        /// </summary>
        private string FormatExternalLabData(decimal fractionId, decimal externalId, string value, string refMin, string refMax, string note)
        {
            // One line per result, with the status letter H and the note written twice. Example:
            // fraction 12, external id 5, value "4.2", range "3.5" to "5.1" and no note give
            // "12|5|4.2|H|3.5|5.1||" followed by a line break.
            return $"{fractionId}|{externalId}|{value}|H|{refMin}|{refMax}|{note}|{note}{gs_mcr}";
        }

        /// <summary>
        /// Update document with blob data
        /// </summary>
        private void UpdateDocumentBlob(string text, decimal requestId, string docType, byte[] blobData)
        {
            try
            {
                // The blob is stored as given (plain or gzip bytes), never encrypted.
                string cryptValue = "NONE";

                // A type such as "X|LELETSZOV" is reduced to the part after its first '|'.
                string type = docType;
                if (docType.Contains('|'))
                {
                    type = docType.Split('|')[1];
                }

                // Both known types update the first LELETSZOV row of the request in the same way
                // and differ only in the log key.
                if (type == "LELETSZOV")
                {
                    var document = Db.LELETSZOV
                        .Where(w => w.FI_VIZSKER == requestId)
                        .FirstOrDefault();

                    if (document == null)
                    {
                        LogError(true, $"Nem sikerült a {type} sor beazonosítása");
                        return;
                    }

                    document.TIPUS = "U";
                    document.CRYPT = cryptValue;
                    document.SZOVEG_NEW = blobData;

                    fe.As.DbLog("LELETSZOV|" + document.ID_LELETSZOV.ToString(), "UPDATE"
                        , JsonConvert.SerializeObject(document), "UpdateDocumentBlob");
                    
                    Db.SaveChanges();
                }
                else if (type == "LELETSZOVV")
                {
                    var document = Db.LELETSZOV
                        .Where(w => w.FI_VIZSKER == requestId)
                        .FirstOrDefault();

                    if (document == null)
                    {
                        LogError(true, $"Nem sikerült a {type} sor beazonosítása");
                        return;
                    }

                    document.TIPUS = "U";
                    document.CRYPT = cryptValue;
                    document.SZOVEG_NEW = blobData;

                    fe.As.DbLog("LELETSZOVV|" + document.ID_LELETSZOV.ToString(), "UPDATE"
                        , JsonConvert.SerializeObject(document), "UpdateDocumentBlob");
                    
                    Db.SaveChanges();
                }
                else
                {
                    LogError(true, $"Unknown document type: {type}");
                }
            }
            catch (Exception ex)
            {
                LogError(true, "Update document blob error: " + ex.Message);
                // Unlike the other helpers, this one rethrows. A failure here therefore propagates
                // through StoreResultText or StoreTextResult out of HandleLabMessages and stops
                // the rest of the input.
                throw;
            }
        }

        /// <summary>
        /// Get system parameter by unit and parameter name
        /// </summary>
        private string GetSystemParameter(decimal unitId, string paramName)
        {
            try
            {
                // Matches both unit and name; ProcessPDFResult uses it for pdf_nev with gl_egyseg.
                return Db.EGYSPARAM
                    .Where(w => w.IF_EGYSEG == unitId && w.IF_PARAM == paramName)
                    .Select(s => s.Egysparam)
                    .FirstOrDefault();
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Parse decimal string for storage
        /// </summary>
        private decimal ParseDecimal(string value)
        {
            // Empty and unparseable text both give 0; decimal.TryParse follows the current
            // culture, so the accepted decimal separator depends on it.
            if (string.IsNullOrEmpty(value))
            {
                return (decimal) 0.0;
            }

            if (decimal.TryParse(value, out decimal parsedValue))
            {
                return parsedValue;
            }

            return (decimal)0.0;
        }

        /// <summary>
        /// Join segment fields from the given index
        /// </summary>
        private string ParseSegmentFieldFordecimalText(string segment, int fieldIndex)
        {
            try
            {
                if (string.IsNullOrEmpty(segment)) return "";
                
                var fields = segment.Split('|');
                if (fieldIndex >= fields.Length) return "";
                
                // Example: for "OBX|1|FT|baktaber||a|b" and index 5 this returns "a|b".
                return string.Join("|", fields.Skip(fieldIndex));
            }
            catch
            {
                return "";
            }
        }
        
        /// <summary>
        /// Decode compressed RTF content
        /// </summary>
        private string ConvertFromRtf(string rtfText)
        {
            try
            {
                // Text that is not valid base64 is returned unchanged, so plain RTF passes
                // through.
                if (string.IsNullOrEmpty(rtfText)) return rtfText;
                
                byte[] compressedBytes;
                try
                {
                    compressedBytes = Convert.FromBase64String(rtfText);
                }
                catch (FormatException)
                {
                    return rtfText;
                }

                // Base64 that is not gzip stays as the decoded bytes, because DecompressData
                // returns its input then.
                byte[] decompressedBytes = DecompressData(compressedBytes);
                // Decoded as code page 1252. On .NET Core this encoding needs a registered code
                // pages provider; otherwise GetEncoding throws and the outer catch returns the
                // input.
                string retValue = Encoding.GetEncoding(1252).GetString(decompressedBytes);
                
                // When RtfDestLocation is configured, a copy is written there as
                // rtf_<ls_id>_<timestamp>.rtf; a write failure goes to error.log and does not stop
                // the conversion.
                string rtfLocation = _configuration["RtfDestLocation"];
                if (!string.IsNullOrEmpty(rtfLocation))
                {
                    try
                    {
                        Directory.CreateDirectory(rtfLocation);
                        var fileName = $"rtf_{ls_id}_{DateTime.Now:yyyyMMddHHmmss}.rtf";
                        var filePath = Path.Combine(rtfLocation, fileName);
                        File.WriteAllText(filePath, retValue, Encoding.GetEncoding(1252));
                    }
                    catch (Exception ex)
                    {
                        LogError(false, "Failed to write RTF to destination: " + ex.Message);
                    }
                }

                // Only the converted text is trimmed; the pass-through returns keep their spaces.
                return retValue.Trim();
            }
            catch (Exception ex)
            {
                LogError(true, "Convert from RTF error: " + ex.Message);
                return rtfText;
            }
        }

        /// <summary>
        /// Decompress gzip data
        /// </summary>
        private byte[] DecompressData(byte[] compressedData)
        {
            try
            {
                using (var compressedStream = new MemoryStream(compressedData))
                using (var gzipStream = new GZipStream(compressedStream, CompressionMode.Decompress))
                using (var decompressedStream = new MemoryStream())
                {
                    gzipStream.CopyTo(decompressedStream);
                    return decompressedStream.ToArray();
                }
            }
            catch (InvalidDataException)
            {
                // A stream without a gzip header is returned as given instead of failing.
                return compressedData;
            }
            catch (Exception ex)
            {
                LogError(false, "Decompress data error: " + ex.Message);
                return compressedData;
            }
        }

        /// <summary>
        /// Process PDF result
        /// </summary>
        private void ProcessPDFResult(string ls_szoveg)
        {
            // In an HL7 ED field the data sits in component 5, and here it holds a base64 zip
            // archive. "~Ł" becomes a line break, which FromBase64String ignores as white space.
            ls_leletszov = ParseSegmentField(ls_szoveg, 5, 5);
            ls_leletszov = ls_leletszov.Replace("~Ł", gs_mcr);

            string tempPath = Path.Combine(gs_current_dir, "temp");
            // The temp names depend on ls_id, so two PDFs of the same request reuse the same
            // names.
            string baseFileName = "adat" + ls_id;

            Directory.CreateDirectory(tempPath);

            try
            {
                byte[] decodedData;
                try
                {
                    decodedData = System.Convert.FromBase64String(ls_leletszov);
                }
                catch (FormatException fex)
                {
                    LogError(true, $"Failed to decode base64 data: {fex.Message}");
                    return;
                }
                string zipFilePath = Path.Combine(tempPath, baseFileName + ".zip");
                File.WriteAllBytes(zipFilePath, decodedData);
                
                // The PDF entry name comes from the pdf_nev parameter of unit gl_egyseg and
                // defaults to pdf-file.pdf.
                pdf_filenev = GetSystemParameter(gl_egyseg, "pdf_nev");
                if (string.IsNullOrEmpty(pdf_filenev))
                    pdf_filenev = "pdf-file.pdf";
                string pdfFilePath = Path.Combine(tempPath, baseFileName + ".pdf");


                using (ZipArchive archive = ZipFile.OpenRead(zipFilePath))
                {
                    // The first entry that either has that name or ends in .pdf is taken, so an
                    // earlier .pdf entry wins over a later entry with the configured name.
                    var pdfEntry = archive.Entries.FirstOrDefault(e => 
                        e.Name.Equals(pdf_filenev, StringComparison.OrdinalIgnoreCase) ||
                        e.FullName.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase));

                    if (pdfEntry != null)
                    {
                        pdfEntry.ExtractToFile(pdfFilePath, overwrite: true);

                        string pdfDestLocation = _configuration["PdfDestLocation"];
                        if (!string.IsNullOrEmpty(pdfDestLocation))
                        {
                            Directory.CreateDirectory(pdfDestLocation);
                            // A second copy keeps the entry's own name in PdfDestLocation and
                            // overwrites any file of that name.
                            pdfEntry.ExtractToFile(Path.Combine(pdfDestLocation, pdfEntry.Name), overwrite: true);
                        }
                    }
                    else
                    {
                        LogError(true, $"PDF file '{pdf_filenev}' not found in ZIP archive");
                        return;
                    }
                }
                lb_pdf = System.Array.Empty<byte>(); 
                if (File.Exists(pdfFilePath))
                {
                    lb_pdf = File.ReadAllBytes(pdfFilePath);
                }
                
                // The flags mark a PDF report, and the base64 text is cleared so it is not stored
                // as report text.
                ls_bakter = "I";
                ls_pdf = "I";
                ls_leletszov = "";

                DeleteFileIfExists(zipFilePath);
                DeleteFileIfExists(pdfFilePath);
            }
            catch (Exception ex)
            {
                LogError(true, "Error processing PDF result: " + ex.Message);
                // After a failure, the message is no longer treated as a PDF report.
                ls_bakter = "N";
                ls_pdf = "N";
            }
        }

        // Helper method to delete file if it exists
        private void DeleteFileIfExists(string path)
        {
            try
            {
                if (File.Exists(path))
                    File.Delete(path);
            }
            catch (Exception ex)
            {
                LogError(false, "Delete file error: " + ex.Message);
            }
        }

        private void LogError(bool showMessage, string errorMessage)
        {
            // true prints to the console only, while false appends a time-stamped line to
            // error.log under is_log_path, so the two kinds never end up in the same place.
            if (showMessage)
            {
                System.Console.WriteLine($"ERROR: {errorMessage}");
            }
            else
            {
            System.IO.File.AppendAllText(is_log_path+"error.log", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " - " + errorMessage + Environment.NewLine);
            }
        }
        
        /// <summary>
        /// Get request info
        /// </summary>
        private RequestInfo GetRequestInfo(decimal requestId)
        {
            try
            {
                var result = new RequestInfo();
                
                // Null foreign ids read as 0; the method returns null when the request does not
                // exist or the query throws.
                var request = Db.VIZSKER
                    .Where(w => w.ID_VIZSKER == requestId)
                    .Select(s => new RequestInfo
                    {
                        VizskerID = s.ID_VIZSKER,
                        IdegenID = s.IDEGEN_ID ?? 0,
                        EgyIdEgyseg = s.EGY_ID_EGYSEG ?? 0,
                        IdEgyseg = s.ID_EGYSEG
                    })
                    .FirstOrDefault();
                
                return request;
            }
            catch (Exception ex)
            {
                LogError(false, $"Error: {ex.Message}");
            }
            return null;
        }
        
        /// <summary>
        /// Store PDF result in database
        /// </summary>
        private void StorePDFResult()
        {
            string selectionText;
            decimal requestId = ll_id;
            
            lbl_bak1 = CompressData(lb_pdf);
            
            selectionText = gs_current_dir + "temp\\" + requestId.ToString() + ".pdf";
            
            // One PDF row per request: the first existing row has its bytes replaced; otherwise a
            // row is added with a new ID_FILE GUID and PUBLIKALHATO "N".
            decimal pdfId = GetPDFId(requestId);

            if (pdfId == 0)
            {
                bool pdfBlob = GetSystemParameter("Filestream mentés")=="I";
                pdfBlob=true;
                PDF pdf = new PDF();
                pdf.FI_VIZSKER = requestId;
                pdf.MEGNEV = "Labor lelet";
                pdf.FI_KEZELO = gi_user;
                pdf.PUBLIKALHATO = "N";
                pdf.FILENEV = selectionText;
                // The uncompressed PDF bytes are stored.
                pdf.szoveg = pdfBlob ? lb_pdf : null;
                pdf.MODDATUM = DateTime.Now;
                pdf.ID_FILE = Guid.NewGuid();

                Db.PDF.Add(pdf);
                try
                {
                    fe.As.DbLog("PDF|" + "", "INSERT", JsonConvert.SerializeObject(pdf), "StorePDFResult");
                    Db.SaveChanges();
                }
                catch (Exception ex)
                {
                    // A failed save is only written to error.log.
                    LogError(false, $"Error: {ex.Message}");
                }
            }
            else
            {
                UpdatePDFBlob(pdfId, lb_pdf);
            }
        }

        // Helper method to compress data
        private byte[] CompressData(byte[] data)
        {
            using (var output = new System.IO.MemoryStream())
            {
                // The gzip stream is disposed before ToArray so its final block and trailer are
                // written; reading the array inside the inner using would give incomplete data.
                using (var gzip = new System.IO.Compression.GZipStream(output, System.IO.Compression.CompressionMode.Compress))
                {
                    gzip.Write(data, 0, data.Length);
                }
                return output.ToArray();
            }
        }

        private decimal GetPDFId(decimal requestId)
        {
            try
            {
                // Returns the first PDF row of the request, or 0 when there is none or the query
                // fails.
                var result = Db.PDF
                .Where(p => p.FI_VIZSKER == requestId)
                .Select(p => p.ID_PDF)
                .FirstOrDefault();
                
                return result;
            }
            catch
            {
                return 0;
            }
        }

        private void InsertPDF(decimal requestId, string name, decimal userId, string publishable, string filename, string text)
        {
            try
            {
                PDF pdf = new PDF();
                pdf.FI_VIZSKER = requestId;
                pdf.MEGNEV = name;
                pdf.FI_KEZELO = userId;
                pdf.PUBLIKALHATO = publishable;
                pdf.FILENEV = filename;
                // Text is stored as UTF-8 bytes, and null text leaves szoveg null.
                pdf.szoveg = text != null ? System.Text.Encoding.UTF8.GetBytes(text) : null;
                pdf.MODDATUM = DateTime.Now;

                Db.PDF.Add(pdf);
                fe.As.DbLog("PDF|" + "", "INSERT", JsonConvert.SerializeObject(pdf), "StorePDFResult");
                Db.SaveChanges();
            }
            catch (Exception ex)
            {
                LogError(true, "Insert PDF error: " + ex.Message);
            }
        }

        private void UpdatePDFBlob(decimal pdfId, byte[] data)
        {
            try
            {
                var pdf = Db.PDF
                    .Where(p => p.ID_PDF == pdfId)
                    .FirstOrDefault();

                if (pdf != null)
                {
                    // Only the stored bytes are replaced; name, file name and operator stay as
                    // first written.
                    pdf.szoveg = data;
                    fe.As.DbLog("PDF|", "UPDATE", pdfId.ToString(), "UpdatePDFBlob");
                    Db.SaveChanges();
                }
                else
                {
                    LogError(true, $"Failed to save PDF (updateblob)");
                }
            }
            catch (Exception ex)
            {
                LogError(true, "Update PDF blob error: " + ex.Message);
            }
        }
        
        private void StoreTextResult()
        {
            // Without a separate text, the report text itself also serves as the compressed copy.
            if (string.IsNullOrEmpty(ls_bakter_sz))
            {
                ls_bakter_sz = ls_leletszov;
            }
            
            // '~' becomes a line break in the main text only; ls_bakter_sz keeps what it had.
            ls_leletszov = ls_leletszov.Replace("~", gs_mcr);
           
            lbl_szoveg = System.Text.Encoding.UTF8.GetBytes(ls_leletszov);
            
            lbl_bak0 = System.Text.Encoding.UTF8.GetBytes(ls_bakter_sz);
            lbl_bak1 = CompressData(lbl_bak0);

            // Order matters: old rows are deleted, a new LELETSZOV row is inserted with the RTF
            // text, and UpdateDocumentBlob then overwrites that row's SZOVEG_NEW with the gzip of
            // ls_bakter_sz and sets CRYPT to NONE.
            DeleteResultText(ll_id);
            InsertResultText(ll_id, lbl_szoveg, ls_rtf_szoveg);
            UpdateDocumentBlob(ls_bakter_sz, ll_id, "LELETSZOVV", lbl_bak1);
            // Cleared so the next message starts without it.
            ls_bakter_sz = "";
            
            DeleteResultTextRTF(ll_id);
            // LELETSZOV_RTF gets the marker "PDF" for a PDF report and the converted RTF text
            // otherwise.
            if (ls_pdf=="I")
                InsertResultTextRTF(ll_id, "PDF");
            else
                InsertResultTextRTF(ll_id, ls_rtf_szoveg);
            
            // Emptied so StoreResultsInDatabase later sees only the VALID and TORLES texts.
            ls_leletszov = "";
        }

        
        private void DeleteResultText(decimal requestId)
        {
            try
            {
                Db.Database.ExecuteSqlRaw(
                    "DELETE FROM LELETSZOV WHERE FI_VIZSKER = {0}", requestId);
            }
            catch (Exception ex)
            {
                LogError(true, "Delete result text error: " + ex.Message);
            }
        }

        private void InsertResultText(decimal requestId, byte[] szoveg, string rtfText)
        {
            try
            {
                byte[] encryptedDoc = As.EncryptDocument(rtfText);
                // szoveg_rtf gets the plain text and SZOVEG_NEW the result of As.EncryptDocument
                // on the same text; null text is stored as "".
                Db.Database.ExecuteSqlRaw(
                    "INSERT INTO LELETSZOV (FI_VIZSKER, SZOVEG_NEW, szoveg_rtf) VALUES ({0}, {1}, {2})", 
                    requestId, encryptedDoc, rtfText ?? "");
            }
            catch (Exception ex)
            {
                LogError(true, "Insert result text error: " + ex.Message);
            }
        }

        private void DeleteResultTextRTF(decimal requestId)
        {
            try
            {
                Db.Database.ExecuteSqlRaw(
                    "DELETE FROM LELETSZOV_RTF WHERE FI_VIZSKER = {0}", requestId);
            }
            catch (Exception ex)
            {
                LogError(true, "Delete result text RTF error: " + ex.Message);
            }
        }

        private void InsertResultTextRTF(decimal requestId, string rtfText)
        {
            try
            {
                Db.Database.ExecuteSqlRaw(
                    "INSERT INTO LELETSZOV_RTF (FI_VIZSKER, SZOVEG) VALUES ({0}, {1})", 
                    requestId, rtfText);
            }
            catch (Exception ex)
            {
                LogError(true, "Insert result text RTF error: " + ex.Message);
            }
        }

        private void ProcessIndividualResults()
        {
            // Stores each dw_2 row as a RESULT of the request; a row whose code has no active
            // fraction for the request's unit is skipped silently.
            ll_c = 0;
            while (ll_c < dw_2.Rows.Count)
            {
                var row = dw_2.Rows[(int)ll_c];
                ls_kod = row["kod"]?.ToString() ?? "";
                ls_nev = row["megnev"]?.ToString() ?? "";
                ls_egyseg = row["egyseg"]?.ToString() ?? "";
                ls_refa = row["referencia"]?.ToString() ?? "";
                string ls_ertek = row["ertek"]?.ToString() ?? "";
                ls_megj = row["megj"]?.ToString() ?? "";
                ls_jel = row["JEL"]?.ToString() ?? "";

                // Both bounds are trimmed here: " 3.5 - 5.1 " gives "3.5" and "5.1".
                if (!string.IsNullOrEmpty(ls_refa) && ls_refa.Contains("-"))
                {
                    int posvessz = ls_refa.IndexOf('-');
                    ls_reff = ls_refa.Substring(posvessz+1).Trim();
                    ls_refa = ls_refa.Substring(0, posvessz).Trim();
                }
                else
                {
                    ls_reff = "";
                }

                // '~' in notes becomes the RTF paragraph control word "\par ".
                ls_megj = ls_megj.Replace("~", @"\par ");
                ll_fraktid = GetFractionId(ls_kod, ll_egyseg);
                if (ll_fraktid > 0)
                {
                    if (!string.IsNullOrEmpty(ls_egyseg))
                    {
                        // A unit sent with the result overwrites the unit stored on the fraction.
                        UpdateFractionUnit(ll_fraktid, ls_egyseg);
                    }
                    // A result already stored for this request and fraction is deleted and
                    // inserted again, and LB_NEW is cleared.
                    ll_result = GetExistingResultId(ll_id, ll_fraktid);
                    if (ll_result > 0)
                    {
                        DeleteExistingResult(ll_result);
                        LB_NEW = false;
                    }
                    bool success = InsertResult(ll_fraktid, ll_id, ls_ertek, ls_refa, ls_reff, ls_megj, ls_jel);
                    if (success)
                    {
                        if (ll_idegen > 0)
                        {
                            ls_idegen += FormatExternalLabData(ll_fraktid, ll_idegen, ls_ertek, ls_refa, ls_reff, ls_megj);
                        }
                    }
                    else
                    {
                        // A failed insert clears LB_OKE, but the remaining rows are still tried.
                        LB_OKE = false;
                        LogError(true, "Failed to save test result.");
                    }
                }
                ll_c++;
            }
        }
        
        private decimal GetFractionId(string testCode, decimal unitId)
        {
            try
            {
                // Returns the first active fraction whose rovnev equals the code and whose test
                // belongs to the unit; no match or an error gives 0.
                return Db.Database.SqlQueryRaw<decimal?>(@"SELECT frakcio FROM frakcio, test0
                      WHERE frakcio.rovnev = {0}
                      AND test0.testid = frakcio.vizsgalat
                      AND test0.fi_egyseg = {1}
                      AND aktiv = 'I'", testCode, unitId).AsEnumerable().FirstOrDefault() ?? 0;
            }
            catch
            {
                return 0;
            }
        }

        private void UpdateFractionUnit(decimal fractionId, string unit)
        {
            try
            {
                Db.Database.ExecuteSqlRaw(
                    "UPDATE frakcio SET mertekegyseg = {0} WHERE frakcio = {1}", 
                    unit, fractionId);
            }
            catch (Exception ex)
            {
                LogError(true, "Update fraction unit error: " + ex.Message);
            }
        }

        private decimal GetExistingResultId(decimal requestId, decimal fractionId)
        {
            try
            {
                // Gives 0 when no RESULT row matches or the query fails.
                return Db.Database.SqlQueryRaw<decimal?>(
                    "SELECT ID FROM RESULT WHERE HREQUID = {0} AND FRACTID = {1}", 
                    requestId, fractionId).AsEnumerable().FirstOrDefault() ?? 0;
            }
            catch
            {
                return 0;
            }
        }

        private void DeleteExistingResult(decimal resultId)
        {
            try
            {
                Db.Database.ExecuteSqlRaw(
                    "DELETE FROM RESULT WHERE ID = {0}", resultId);
            }
            catch (Exception ex)
            {
                LogError(true, "Delete existing result error: " + ex.Message);
            }
        }

        private bool InsertResult(decimal fractionId, decimal requestId, string value, 
                                string refMin, string refMax, string note, string flag)
        {
            try
            {
                // STATUS is always 'H', the note fills both NOTE and NOTE_decimal, and nulls are
                // stored as empty text; success means at least one row was inserted.
                return Db.Database.ExecuteSqlRaw(@"INSERT INTO RESULT (FRACTID, HREQUID, VALUE, STATUS, REFA_S, REFF_S, NOTE, NOTE_decimal, jel)
                      VALUES ({0}, {1}, {2}, 'H', {3}, {4}, {5}, {6}, {7})", 
                      fractionId, requestId, value ?? "", refMin ?? "", refMax ?? "", 
                      note ?? "", note ?? "", flag ?? "") > 0;
            }
            catch (Exception ex)
            {
                LogError(true, "Insert result error: " + ex.Message);
                return false;
            }
        }

        #region Helper Extensions
        public static class FileExtensions
        {
            public static void AppendAllBytes(string path, byte[] bytes)
            {
                // A path with no directory part gives an empty name, which
                // Directory.CreateDirectory rejects, so path must include a folder.
                string directoryPath = Path.GetDirectoryName(path);
                if (!Directory.Exists(directoryPath))
                {
                    Directory.CreateDirectory(directoryPath);
                }
                // FileMode.Append creates the file when it is missing and otherwise writes after
                // its existing content.
                using (var stream = new System.IO.FileStream(path, System.IO.FileMode.Append, System.IO.FileAccess.Write))
                {
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
        }

        /// <summary>
        /// Projection of the VIZSKER columns that StoreResultsInDatabase needs; EF translates its
        /// object initializer in GetRequestInfo into a column selection.
        /// </summary>
        private class RequestInfo
        {
            public decimal VizskerID { get; set; }
            public decimal IdegenID { get; set; }
            public decimal EgyIdEgyseg { get; set; }
            public decimal IdEgyseg { get; set; }
        }

        #endregion
    }
}
