using System.Data;
using System.Data.Common;
using System.Linq.Expressions;
using System.Net;
using System.ServiceModel;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Elojegyzes.Data;
using Elojegyzes.Data.Dorlenix.Proforma;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using static Elojegyzes.Models.Model;

namespace Elojegyzes
{
    /// <summary>
    /// Members of AdminService that the other pieces and services call: change log, root rights,
    /// plain log lines, single-field reads, subordinates, form data for printouts, prescriptions of a
    /// visit, restrictions text, the Dorlenix client and the key of the secret editor.
    /// </summary>
    public partial class AdminService
    {
        /// <summary>
        /// Key handed to <see cref="Crypt"/> by the secret editor page. A placeholder: the real key is
        /// not part of the code.
        /// </summary>
        public static readonly string Kulcs = "<SECRET_EDITOR_KEY>";

        /// <summary>
        /// Records a change for the change log (DbLog table of LogDbContext). The values are put into
        /// the session, and DbCommandInterceptorToDb writes the DbLog row when the next command of
        /// this request runs (the caller's SaveChanges): tablak ("TABLE|id") gives Marker and
        /// LogValue, funkcio gives Esemeny, tip (the JSON image) gives ResultsJson and honnan (the
        /// calling function) gives CommandText.
        /// Without a request (no session) nothing is recorded.
        /// </summary>
        public void DbLog(string tablak, string funkcio, string tip, string honnan)
        {
            var session = httpContextAccessor?.HttpContext?.Session;
            if (session == null)
                return;
            session.SetString("LogValue", tablak ?? "");
            session.SetString("jelzo", funkcio ?? "");
            session.SetString("additionalInfo", tip ?? "");
            session.SetString("fuggveny", honnan ?? "");
        }

        /// <summary>
        /// Translated message with values: the text is translated first (see N), then the values
        /// fill its {0}, {1}... places.
        /// </summary>
        public string Cc(string ertek, params object[] ertekek)
        {
            return string.Format(N(ertek), ertekek);
        }

        /// <summary>
        /// True when the signed-in user is a root administrator (member of the Administrators role);
        /// such a user passes every rights check.
        /// </summary>
        public bool GetJogokRoot()
        {
            var context = httpContextAccessor?.HttpContext;
            if (context == null)
                return false;
            if (context.User?.IsInRole("Administrators") == true)
                return true;
            if (!int.TryParse(context.Session?.GetString("UserId"), out int userId))
                return false;
            return (from ur in db.UserRoles
                    join r in db.Roles on ur.RoleId equals r.Id
                    where ur.UserId == userId && r.Name == "Administrators"
                    select ur.UserId).Any();
        }

        /// <summary>
        /// Writes one line into LOGTABLE (action and error text of the given operator).
        /// </summary>
        public string Log(string action, string error, decimal kezelo)
        {
            return LogTableInsert(action, "", error, kezelo);
        }

        /// <summary>Async form of <see cref="GetKezelo"/>.</summary>
        public Task<decimal> GetKezeloAsync()
        {
            return Task.FromResult(GetKezelo());
        }

        /// <summary>
        /// Reads one field of one row. keyField is "KEYCOLUMN:FIELD"; the table is the key column
        /// without its "ID_" prefix (e.g. "ID_PAPIR:KEP" reads PAPIR.KEP where ID_PAPIR = id).
        /// Returns null when the row or the value is missing; with uzenet a failure also sets the
        /// popup message.
        /// </summary>
        public object readTableField(decimal id, string keyField, bool uzenet)
        {
            var parts = (keyField ?? "").Split(':');
            if (parts.Length != 2 || !parts[0].StartsWith("ID_", StringComparison.OrdinalIgnoreCase)
                || !parts.All(p => Regex.IsMatch(p, "^[A-Za-z_][A-Za-z0-9_]*$")))
            {
                LogTableInsert("readTableField", keyField, "hibás mezőnév", GetKezelo());
                return null;
            }
            string keyColumn = parts[0];
            string field = parts[1];
            string table = keyColumn.Substring(3);
            try
            {
                DbConnection cn = db.Database.GetDbConnection();
                bool opened = false;
                if (cn.State != ConnectionState.Open)
                {
                    cn.Open();
                    opened = true;
                }
                try
                {
                    using DbCommand cmd = cn.CreateCommand();
                    cmd.CommandText = $"SELECT {field} FROM {table} WHERE {keyColumn} = @id";
                    var p = cmd.CreateParameter();
                    p.ParameterName = "@id";
                    p.Value = id;
                    cmd.Parameters.Add(p);
                    var value = cmd.ExecuteScalar();
                    return value == DBNull.Value ? null : value;
                }
                finally
                {
                    if (opened)
                        cn.Close();
                }
            }
            catch (Exception ex)
            {
                LogTableInsert("readTableField", keyField, ex.InnerException?.Message ?? ex.Message, GetKezelo());
                if (uzenet)
                    SetPopmessage(Cc("nem sikerült a lekérés"));
            }
            return null;
        }

        /// <summary>
        /// Subordinates (FE_BEOSZTOTTAK) with their patient data, filtered by the caller's condition
        /// (e.g. x => x.Fkcsoportvezid == leader).
        /// </summary>
        public async Task<List<BeosztottakListTeljesRec>> BeosztottList(Expression<Func<BeosztottakListTeljesRec, bool>> filter)
        {
            try
            {
                var q = from b in db.FE_BEOSZTOTTAK
                        join p in db.BETEG on b.FI_DOLGOZO equals p.ID_BETEG into pj
                        from p in pj.DefaultIfEmpty()
                        select new BeosztottakListTeljesRec(
                            b.Id,
                            b.FI_CSOPVEZ,
                            b.FI_DOLGOZO,
                            p != null ? p.BETEGNEV : null,
                            p != null ? p.TAJ : null,
                            p != null ? (DateTime?)p.SZULDAT : null,
                            p != null ? p.TORZSSZAM : null);
                // The condition is on the record, which the database cannot look into: it is
                // applied to the rows read.
                var rows = (await q.ToListAsync()).AsQueryable();
                if (filter != null)
                    rows = rows.Where(filter);
                return rows.OrderBy(t => t.Nev).ToList();
            }
            catch (Exception ex)
            {
                LogTableInsert("BeosztottList", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            }
            return new List<BeosztottakListTeljesRec>();
        }

        /// <summary>
        /// The form of a unit saved under the given file name (label), or null when there is none.
        /// </summary>
        public UserModel.IdRec GetFormsId(string filenev, decimal egyseg)
        {
            try
            {
                int id = db.Forms.Where(f => f.LABEL == filenev && f.FI_EGYSEG == egyseg)
                                 .OrderByDescending(f => f.ID_FORMS)
                                 .Select(f => f.ID_FORMS)
                                 .FirstOrDefault();
                return id == 0 ? null : new UserModel.IdRec(id);
            }
            catch (Exception ex)
            {
                LogTableInsert("GetFormsId", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// Patient data for the {placeholders} of a printout; null when the patient is unknown.
        /// </summary>
        public FormsBetegadatok GetFormsBetegadatok(decimal id_beteg)
        {
            try
            {
                var b = db.BETEG.Where(t => t.ID_BETEG == id_beteg).FirstOrDefault();
                if (b == null)
                    return null;
                string kezelonev = db.KEZELO.Where(k => k.ID_KEZELO == b.FI_KEZELO).Select(k => k.KEZELONEV).FirstOrDefault();
                string irsz = b.FI_IRSZ?.ToString();
                var munkavallalo = db.FE_MUNKAVALLALO.Where(m => m.FI_BETEG == id_beteg)
                                     .Select(m => new { m.PALYAZOSZAM, m.torzsszam, m.IGAZOLVANY })
                                     .FirstOrDefault();
                return new FormsBetegadatok(
                    b.AZ_KOD,
                    b.FI_CSALALL?.ToString(),
                    b.FI_FEOR,
                    kezelonev,
                    irsz,
                    b.FI_VERCSOP,
                    b.TAJ,
                    b.BETEGNEME,
                    b.BETEGNEV,
                    b.LEANYNEV,
                    b.VAROS,
                    b.CIM,
                    b.ANYJANEV,
                    b.SZULDAT.ToString("yyyy.MM.dd"),
                    b.MUNNEV,
                    b.MUNCIM,
                    b.HOZZATART,
                    b.SZULSULY,
                    b.HOZZATARTCIM,
                    b.TELEFON1,
                    b.TELEFON2,
                    b.TELEFON3,
                    b.SZUL_HELY,
                    b.FI_VERCSOP,
                    b.ONKOL_SZAM?.ToString(),
                    b.BONC_SZAM,
                    b.VIP,
                    b.FI_ORSZAG,
                    b.HALAL_IDEJE?.ToString("yyyy.MM.dd HH:mm"),
                    b.KOZGY_SZAM,
                    b.KOZGYOGY_ERV?.ToString("yyyy.MM.dd"),
                    munkavallalo?.IGAZOLVANY,
                    b.TORZSSZAM ?? munkavallalo?.torzsszam,
                    munkavallalo?.PALYAZOSZAM,
                    b.MUNNEV);
            }
            catch (Exception ex)
            {
                LogTableInsert("GetFormsBetegadatok", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// Occupational-health examination data of a visit for the {placeholders} of a printout;
        /// null when the visit has no examination.
        /// </summary>
        public FormsFeVizsgalat GetFormsFeVizsgalatok(decimal id_history)
        {
            try
            {
                var v = db.FE_VIZSGALAT.Where(t => t.FI_HISTORY == id_history)
                                       .OrderByDescending(t => t.ID_VIZSGALAT)
                                       .FirstOrDefault();
                if (v == null)
                    return null;
                var m = v.FI_MUNKAVALLALO == null ? null
                    : db.FE_MUNKAVALLALO.Where(t => t.ID_MUNKAVALLALO == v.FI_MUNKAVALLALO).FirstOrDefault();
                string jellegNev = db.FE_V_JELLEG.Where(j => j.JELLEG_KOD == v.JELLEG_KOD).Select(j => j.NEV).FirstOrDefault();
                return new FormsFeVizsgalat(
                    v.EREDMENY,
                    v.KOVETKEZO?.ToString("yyyy.MM.dd"),
                    v.JVER1?.ToString(),
                    v.JVER2?.ToString(),
                    v.BVER1?.ToString(),
                    v.BVER2?.ToString(),
                    v.PULZUS?.ToString(),
                    v.TESTMAG?.ToString(),
                    v.SULY?.ToString(),
                    v.KOVETKEZO_HET?.ToString(),
                    null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null,
                    v.TORZSSZAM ?? m?.torzsszam,
                    null,
                    null,
                    v.EREDMENY,
                    jellegNev);
            }
            catch (Exception ex)
            {
                LogTableInsert("GetFormsFeVizsgalatok", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// Visit data (unit, times, doctors, operators) for the {placeholders} of a printout; null
        /// when the visit is unknown.
        /// </summary>
        public FormsEsemeny GetFormsEsemenyek(decimal id_history, decimal kezelo)
        {
            try
            {
                var h = db.HISTORY.Where(t => t.ID_HISTORY == id_history).FirstOrDefault();
                if (h == null)
                    return null;
                var e = db.EGYSEG.Where(t => t.ID_EGYSEG == h.FI_EGYSEG).Select(t => new { t.EGYSEGNEV, t.JELENTOKOD, t.KOTET }).FirstOrDefault();
                var ids = new decimal?[] { h.FI_KEZELOORVOS, h.FI_FELVIVO, h.FI_LEZARO, h.FI_KEZELOORVOS_2, h.FI_NOVER, h.FI_LEZARO_ORVOS, h.FI_LEZARO_NOVER, kezelo }
                          .Where(i => i != null).Select(i => i.Value).Distinct().ToList();
                var kezelok = db.KEZELO.Where(k => ids.Contains(k.ID_KEZELO))
                                       .Select(k => new { k.ID_KEZELO, k.KEZELONEV, k.BELEPOKOD, k.KEZELOBEOSZT })
                                       .ToList()
                                       .ToDictionary(k => k.ID_KEZELO);
                string Nev(decimal? id) => id != null && kezelok.TryGetValue(id.Value, out var k) ? k.KEZELONEV : null;
                string Kod(decimal? id) => id != null && kezelok.TryGetValue(id.Value, out var k) ? k.BELEPOKOD : null;
                string Beoszt(decimal? id) => id != null && kezelok.TryGetValue(id.Value, out var k) ? k.KEZELOBEOSZT : null;
                string bekuldokod = null, bekuldonev = null;
                if (h.FI_BEKULDO != null)
                {
                    bekuldokod = Kod(h.FI_BEKULDO) ?? db.KEZELO.Where(k => k.ID_KEZELO == h.FI_BEKULDO).Select(k => k.BELEPOKOD).FirstOrDefault();
                    bekuldonev = Nev(h.FI_BEKULDO) ?? db.KEZELO.Where(k => k.ID_KEZELO == h.FI_BEKULDO).Select(k => k.KEZELONEV).FirstOrDefault();
                }
                string torzsszam = db.BETEG.Where(b => b.ID_BETEG == h.FI_BETEG).Select(b => b.TORZSSZAM).FirstOrDefault();
                return new FormsEsemeny(
                    kezelo_osztaly: e?.EGYSEGNEV,
                    egysegnev: e?.EGYSEGNEV,
                    jelento: e?.JELENTOKOD,
                    kotet: e?.KOTET,
                    erkezesido: h.ERKEZESIDO.ToString("yyyy.MM.dd HH:mm"),
                    tavozasido: h.TAVOZASIDO?.ToString("yyyy.MM.dd HH:mm"),
                    bekuldokod: bekuldokod,
                    bekuldonev: bekuldonev,
                    kezelo_orvos: Nev(h.FI_KEZELOORVOS),
                    jobboldali: null, pecset_j: null, kozepso: null, pecset_k: null, baloldali: null, pecset_b: null,
                    jbeoszt: null, kbeoszt: null, bbeoszt: null,
                    felvevo_nev: Nev(h.FI_FELVIVO),
                    lezaro_nev: Nev(h.FI_LEZARO),
                    felvivo_beoszt: Beoszt(h.FI_FELVIVO),
                    lezaro_beoszt: Beoszt(h.FI_LEZARO),
                    felvivo_kod: Kod(h.FI_FELVIVO),
                    lezaro_kod: Kod(h.FI_LEZARO),
                    orvos_beoszt: Beoszt(h.FI_KEZELOORVOS),
                    kezelo_nev: Nev(h.FI_KEZELOORVOS),
                    orvos: Nev(h.FI_KEZELOORVOS),
                    kezelo_kod: Kod(h.FI_KEZELOORVOS),
                    tudo_leletezo1: null, tudo_leletezo2: null,
                    torzsszam: torzsszam,
                    orvos_beoszt_2: Beoszt(h.FI_KEZELOORVOS_2),
                    kezelo_nev_2: Nev(h.FI_KEZELOORVOS_2),
                    kezelo_kod_2: Kod(h.FI_KEZELOORVOS_2),
                    boncmester_nev: null, boncmester_kod: null,
                    belepett_beoszt: Beoszt(kezelo),
                    belepett_nev: Nev(kezelo),
                    belepett_kod: Kod(kezelo),
                    lezaro_orvos_beoszt: Beoszt(h.FI_LEZARO_ORVOS),
                    lezaro_orvos_nev: Nev(h.FI_LEZARO_ORVOS),
                    lezaro_orvos_kod: Kod(h.FI_LEZARO_ORVOS),
                    nover_beoszt: Beoszt(h.FI_NOVER),
                    nover_nev: Nev(h.FI_NOVER),
                    nover_kod: Kod(h.FI_NOVER),
                    lezaro_nover_beoszt: Beoszt(h.FI_LEZARO_NOVER),
                    lezaro_nover_nev: Nev(h.FI_LEZARO_NOVER),
                    lezaro_nover_kod: Kod(h.FI_LEZARO_NOVER),
                    fekvterkat: null,
                    naploszam: h.NAPLO,
                    visszrendido: null, jarterkat: null, vissza_sorszam: null,
                    megnev: null,
                    elsodatum: h.ERKEZESIDO.ToString("yyyy.MM.dd"),
                    naplo: h.NAPLO,
                    keronev: bekuldonev,
                    bekorvkod: null,
                    megjegyzes: h.MEGJEGYZES,
                    egyseg_telefon1: null, egyseg_telefon2: null, egyseg_fax: null, egyseg_email: null,
                    oszt_vez: null, titulus: null,
                    tudo_elvaltozas: null, tudo_residium: null, tudo_berendelve: null,
                    spec_srsz: null, minta_vetel: null, megerkezett: null,
                    ellatas_helye: null, ellatas_tipusa: null, ellatas_oka: null,
                    boncolas_ideje: null, hala_ideje: null, bek_naplo: null,
                    id_history: h.ID_HISTORY,
                    belepo_kod: Kod(kezelo),
                    belepo_nev: Nev(kezelo),
                    id_fektovsors: null, fektovsors: null,
                    mintavetel_datum: h.MINTAVETEL_DATUM?.ToString("yyyy.MM.dd HH:mm"),
                    erad_creadatum: h.ERAD_CREADATUM?.ToString("yyyy.MM.dd HH:mm"));
            }
            catch (Exception ex)
            {
                LogTableInsert("GetFormsEsemenyek", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// Prescriptions written during a visit (GYFEL_OEP, not deleted), oldest first.
        /// </summary>
        public List<RecetToEsemneny> GetReceptToEsemenyView(decimal id_history)
        {
            try
            {
                return (from r in db.GYFEL_OEP
                        join g in db.PUPHA_GYOGYSZ on r.FI_GYOGYSZ equals g.ID_GYOGYSZ into gj
                        from g in gj.DefaultIfEmpty()
                        where r.FI_HISTORY == id_history && (r.TOROLT == null || r.TOROLT != "I")
                        orderby r.FELIRVA
                        select new RecetToEsemneny(
                            g != null ? g.OEP_NEV : null,
                            r.CSOMAGOLAS,
                            (int)r.ADAG_NAPONTA,
                            r.DOZIS,
                            (int)r.DBSZAM,
                            r.FELIRVA)).ToList();
            }
            catch (Exception ex)
            {
                LogTableInsert("GetReceptToEsemenyView", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            }
            return new List<RecetToEsemneny>();
        }

        /// <summary>
        /// The work restrictions recorded at the examinations of a visit, one line each
        /// ("type: text"), as HTML.
        /// </summary>
        public string KorlatozasokKiiras(decimal id_history)
        {
            try
            {
                var sorok = (from v in db.FE_VIZSGALAT
                             join k in db.FE_KORLATOZAS on (decimal?)v.ID_VIZSGALAT equals k.FI_VIZSGALAT
                             join t in db.FE_KORLATOZAS_TIPUS on k.FI_KORL_TIPUS equals (decimal?)t.ID_KORL_TIPUS into tj
                             from t in tj.DefaultIfEmpty()
                             where v.FI_HISTORY == id_history
                             orderby k.ID_KORLATOZAS
                             select new { Tipus = t != null ? t.NEV : null, k.SZOVEG }).ToList();
                if (sorok.Count == 0)
                    return "";
                var sb = new StringBuilder();
                sb.Append("<b>" + WebUtility.HtmlEncode(Cc("Korlátozások")) + ":</b></br>");
                foreach (var s in sorok)
                {
                    if (!string.IsNullOrEmpty(s.Tipus))
                        sb.Append(WebUtility.HtmlEncode(s.Tipus) + (string.IsNullOrEmpty(s.SZOVEG) ? "" : ": "));
                    sb.Append(WebUtility.HtmlEncode(s.SZOVEG ?? "") + "</br>");
                }
                return sb.ToString();
            }
            catch (Exception ex)
            {
                LogTableInsert("KorlatozasokKiiras", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            }
            return "";
        }

        /// <summary>
        /// One LOGTABLE entry with the operator's name (the log viewer's detail); null when unknown.
        /// </summary>
        public LogTableRec GetLogTableById(int id)
        {
            return (from l in db.LOGTABLE
                    from k in db.KEZELO.Where(k => (decimal?)k.ID_KEZELO == l.KEZELO).DefaultIfEmpty()
                    where l.ID == id
                    select new LogTableRec(l.ID, l.DATUM, l.ACTION, l.INFO, l.ERROR, l.KEZELO, k != null ? k.KEZELONEV : null))
                   .FirstOrDefault();
        }

        /// <summary>
        /// The EESZT origins this installation answers (configuration section "EeszOrigins"); null
        /// when none are configured.
        /// </summary>
        public List<EeszTO> eesz_Origin_Tos => config?.GetSection("EeszOrigins").Get<List<EeszTO>>();

        /// <summary>
        /// A client of the Dorlenix invoicing service, set up from the "Dorlenix" configuration
        /// section (Endpoint, Username, Password, AppKey) the same way DorlenixService sets up its own.
        /// </summary>
        public ws_imxv1SoapClient GetDorlenixClient()
        {
            var section = config.GetSection("Dorlenix");
            string endpoint = section["Endpoint"];
            var binding = new BasicHttpBinding
            {
                MaxBufferSize = int.MaxValue,
                MaxReceivedMessageSize = int.MaxValue,
                ReaderQuotas = XmlDictionaryReaderQuotas.Max,
                AllowCookies = true,
                OpenTimeout = TimeSpan.FromSeconds(30),
                CloseTimeout = TimeSpan.FromSeconds(30),
                SendTimeout = TimeSpan.FromSeconds(120),
                ReceiveTimeout = TimeSpan.FromSeconds(120)
            };
            binding.Security.Mode = endpoint != null && endpoint.StartsWith("https://", StringComparison.OrdinalIgnoreCase)
                ? BasicHttpSecurityMode.Transport
                : BasicHttpSecurityMode.None;
            var client = new ws_imxv1SoapClient(binding, new EndpointAddress(endpoint));
            string username = section["Username"];
            string password = section["Password"];
            if (!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password))
                client.Endpoint.EndpointBehaviors.Add(new CustomHeaderBehavior(username, password, section["AppKey"] ?? "APPKEY_PLACEHOLDER"));
            return client;
        }
    }
}
