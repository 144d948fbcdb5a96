/*
 * Reads a patient's earlier prescriptions and builds the printable form of one saved prescription.
 * GetKorabbiReceptek and GetKorabbiGYSEk load rows without change tracking and look up drug data
 * from PUPHA_GYOGYSZ and PUPHA_PLUSZ. They get niche texts through NicheLeirasok and map each row
 * into a positional record whose entitlement code JogcimNev turns into a label. ReceptNyomtAdat
 * loads one GYFEL_OEP row with tracking and assembles a RecNyomtParamClass. It renders the header,
 * the Rp. content, the extra code and the EESZT barcode, then writes the print time back through
 * the shared db context. The public methods log failures through As.LogTableInsert and return an
 * empty value instead of throwing.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elojegyzes
{
    /// <summary>
    /// What the prescription pages read: the event's journal number for a specialist opinion, the
    /// patient's earlier prescriptions (GYFEL_OEP) and medical-aid prescriptions (GYFEL_GYSE), and
    /// the printed prescription form of a saved prescription.
    /// </summary>
    public partial class ReceptService
    {
        /// <summary>
        /// Journal number (HISTORY.NAPLO) of the event; "" when the event has none.
        /// </summary>
        public string GetNaploszam(decimal id_history)
        {
            try
            {
                // FirstOrDefault yields null both when no HISTORY row has this id and when its
                // NAPLO is null, and the ?? turns both into "". ReceptNyomtAdat relies on this to
                // always get a printable string.
                return db.HISTORY.Where(h => h.ID_HISTORY == id_history).Select(h => h.NAPLO).FirstOrDefault() ?? "";
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetNaploszam", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                // The caller cannot tell a failed query from an event without a journal number;
                // both come back as "".
                return "";
            }
        }

        /// <summary>
        /// The patient's prescriptions (not deleted), newest first, with the drug's data, the
        /// magistral recipe parts and the niche text. The entitlement is shown by its label
        /// (GyfelJogcim). Null when the patient has none (the table then shows "Nincs korábbi
        /// recept!") or the query fails.
        /// </summary>
        public List<KorabbiReceptekRec> GetKorabbiReceptek(decimal beteg)
        {
            try
            {
                // Both joins are left joins (DefaultIfEmpty), so a prescription whose drug is
                // missing from PUPHA_GYOGYSZ or PUPHA_PLUSZ still appears, with p or pl null. A
                // null TOROLT counts as not deleted. Ties on FELIRVA put the higher ID_GYFEL_OEP
                // first. If PUPHA_PLUSZ holds several rows for one drug, the join repeats the
                // prescription once per such row.
                var sorok = (from g in db.GYFEL_OEP
                             join p in db.PUPHA_GYOGYSZ on g.FI_GYOGYSZ equals p.ID_GYOGYSZ into pj
                             from p in pj.DefaultIfEmpty()
                             join pl in db.PUPHA_PLUSZ on g.FI_GYOGYSZ equals pl.IF_GYOGYSZ into plj
                             from pl in plj.DefaultIfEmpty()
                             where g.FI_BETEG == beteg && (g.TOROLT == null || g.TOROLT != "I")
                             orderby g.FELIRVA descending, g.ID_GYFEL_OEP descending
                             select new { g, p, pl }).AsNoTracking().ToList();
                // Null rather than an empty list signals that there are no prescriptions, so
                // callers have to test for null.
                if (sorok.Count == 0)
                    return null;

                // Niche texts are keyed by PUPHA_GYOGYSZ.ID, not by ID_GYOGYSZ. Rows without a
                // drug are left out, and the lookup below is only tried when p exists.
                var nichek = NicheLeirasok(sorok.Where(s => s.p != null).Select(s => s.p.ID).Distinct().ToList());

                // The record constructor is positional: the eight nulls, the literal "x" and the
                // trailing nulls fill slots this list does not supply, so a change to the
                // parameter order of KorabbiReceptekRec has to be mirrored here. Each recipe part
                // takes PUPHA_PLUSZ first and falls back to PUPHA_GYOGYSZ separately. For example,
                // pl.MAGI1 null and p.MAGI1 "A" gives "A".
                return sorok.Select(s => new KorabbiReceptekRec(
                    s.g.FI_GYOGYSZ,
                    s.g.FI_BETEG,
                    s.p?.OEP_NEV,
                    s.p?.OEP_KSZ,
                    s.p?.OEP_TTT,
                    s.p?.OEP_ATC,
                    s.p?.OEP_ISO,
                    s.p?.JIDOKORLAT,
                    s.p?.KISZ_MENNY,
                    s.p?.MAGI,
                    s.p?.ADAGMOD,
                    s.pl?.MAGI1 ?? s.p?.MAGI1,
                    s.pl?.MAGI2 ?? s.p?.MAGI2,
                    s.pl?.MAGI3 ?? s.p?.MAGI3,
                    s.p?.OEP_FAB,
                    s.g.DBSZAM,
                    s.g.FELIRVA,
                    s.g.CSOMAGOLAS,
                    s.g.HELYETTESITHETO,
                    JogcimNev(s.g.JOGCIM),
                    null, null, null, null, null, null, null, null,
                    s.g.ADAG1,
                    "x",
                    s.g.ADAG2,
                    s.g.DOZIS,
                    s.g.ID_GYFEL_OEP,
                    s.g.FI_SZAKVELEMENY,
                    s.g.SZAKV_PECSET,
                    s.g.SZAKV_DATUM,
                    s.g.MOJ_ANTSZ,
                    s.g.UTASITAS,
                    s.g.ADAG_NAPONTA,
                    s.g.FI_HISTORY,
                    s.p != null && nichek.TryGetValue(s.p.ID, out var niche) ? niche : null,
                    s.g.MEDDIG_SZEDI,
                    s.g.EXTRA_BNO,
                    s.g.bnokod,
                    null,
                    s.g.NYOMTATVA,
                    s.g.FI_GYFEL_GYSE,
                    null)).ToList();
            }
            catch (Exception ex)
            {
                // Any failure, including one inside NicheLeirasok or JogcimNev, lands here and
                // returns null, the same answer as for a patient with no prescriptions.
                As.LogTableInsert("GetKorabbiReceptek", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return null;
            }
        }

        /// <summary>
        /// The patient's medical-aid prescriptions (not deleted), newest first, one row per aid
        /// item (GYFEL_GYSE_TETEL; a prescription without items gives one row from its header).
        /// Null when there are none or the query fails.
        /// </summary>
        public List<KorabbiGYSEkRec> GetKorabbiGYSEk(decimal beteg)
        {
            try
            {
                // Headers are loaded first, and their ids drive the item query, so only items of
                // this patient's live headers are fetched.
                var fejek = db.GYFEL_GYSE
                    .Where(h => h.FI_BETEG == beteg && (h.TOROLT == null || h.TOROLT != "I"))
                    .AsNoTracking()
                    .ToList();
                if (fejek.Count == 0)
                    return null;

                var fejIds = fejek.Select(h => h.ID_GYFEL_GYSE).ToList();
                // fejIds.Contains becomes an SQL IN list. Items with a null header id are skipped,
                // and deleted items are filtered by the same TOROLT rule as headers.
                var tetelek = db.GYFEL_GYSE_TETEL
                    .Where(t => t.FI_GYFEL_GYSE != null && fejIds.Contains(t.FI_GYFEL_GYSE.Value) && (t.TOROLT == null || t.TOROLT != "I"))
                    .AsNoTracking()
                    .ToList();

                var sorok = new List<(GYFEL_GYSE h, GYFEL_GYSE_TETEL t)>();
                foreach (var h in fejek)
                {
                    // Within one header, items are kept in id order. The later OrderByDescending
                    // is a stable sort, so this order survives for items with equal FELIRVA.
                    var hTetelek = tetelek.Where(t => t.FI_GYFEL_GYSE == h.ID_GYFEL_GYSE).OrderBy(t => t.ID_GYFEL_GYSE_TETEL).ToList();
                    // A header with no live item still yields one row built from its own columns,
                    // so the prescription is not hidden from the list.
                    if (hTetelek.Count == 0)
                        sorok.Add((h, null));
                    else
                        sorok.AddRange(hTetelek.Select(t => (h, t)));
                }

                // The drug id comes from the item when the row has one and otherwise from the
                // header. Null ids are dropped, so a row without a drug simply gets no PUPHA data.
                var gyogyszIds = sorok.Select(s => s.t?.FI_GYOGYSZ ?? s.h.FI_GYOGYSZ).Where(id => id != null).Select(id => id.Value).Distinct().ToList();
                // ToDictionary throws on a duplicate key. Two PUPHA_GYOGYSZ rows with one
                // ID_GYOGYSZ, or two PUPHA_PLUSZ rows with one IF_GYOGYSZ, therefore end the call
                // in the catch with null.
                var gyogyszerek = db.PUPHA_GYOGYSZ.Where(p => gyogyszIds.Contains(p.ID_GYOGYSZ)).AsNoTracking().ToList()
                    .ToDictionary(p => p.ID_GYOGYSZ);
                var pluszok = db.PUPHA_PLUSZ.Where(p => gyogyszIds.Contains(p.IF_GYOGYSZ)).AsNoTracking().ToList()
                    .ToDictionary(p => p.IF_GYOGYSZ);
                var nichek = NicheLeirasok(gyogyszerek.Values.Select(p => p.ID).Distinct().ToList());

                // Rows with an item sort by the item's own FELIRVA, so items of one header can end
                // up between other prescriptions by their dates. Equal dates fall back to the
                // higher header id.
                return sorok
                    .OrderByDescending(s => s.t?.FELIRVA ?? s.h.FELIRVA)
                    .ThenByDescending(s => s.h.ID_GYFEL_GYSE)
                    .Select(s =>
                    {
                        var h = s.h;
                        var t = s.t;
                        // With no drug id on item or header, 0 is used. The lookups then find
                        // something only if another row really refers to drug 0.
                        decimal idGyogysz = t?.FI_GYOGYSZ ?? h.FI_GYOGYSZ ?? 0;
                        gyogyszerek.TryGetValue(idGyogysz, out var p);
                        pluszok.TryGetValue(idGyogysz, out var pl);
                        // For every column, the item's value wins whenever the row has an item,
                        // even when that value is null; header values are used only for rows
                        // without an item. The id slot always carries the header id. The slot near
                        // the end carries the item's header reference, or the same header id for
                        // rows without an item.
                        return new KorabbiGYSEkRec(
                            idGyogysz,
                            h.FI_BETEG ?? beteg,
                            p?.OEP_NEV,
                            p?.OEP_KSZ,
                            p?.OEP_TTT,
                            p?.OEP_ATC,
                            p?.OEP_ISO,
                            p?.JIDOKORLAT,
                            p?.KISZ_MENNY,
                            p?.MAGI,
                            p?.ADAGMOD,
                            pl?.MAGI1 ?? p?.MAGI1,
                            pl?.MAGI2 ?? p?.MAGI2,
                            pl?.MAGI3 ?? p?.MAGI3,
                            p?.OEP_FAB,
                            t != null ? t.DBSZAM : h.DBSZAM,
                            t != null ? t.FELIRVA : h.FELIRVA,
                            t != null ? t.CSOMAGOLAS : h.CSOMAGOLAS,
                            t != null ? t.HELYETTESITHETO : h.HELYETTESITHETO,
                            JogcimNev(t != null ? t.JOGCIM : h.JOGCIM),
                            null, null, null, null, null, null, null, null,
                            t != null ? t.ADAG1 : h.ADAG1,
                            "x",
                            t != null ? t.ADAG2 : h.ADAG2,
                            t != null ? t.DOZIS : h.DOZIS,
                            h.ID_GYFEL_GYSE,
                            t != null ? t.FI_SZAKVELEMENY : h.FI_SZAKVELEMENY,
                            t != null ? t.SZAKV_PECSET : h.SZAKV_PECSET,
                            t != null ? t.SZAKV_DATUM : h.SZAKV_DATUM,
                            t != null ? t.MOJ_ANTSZ : h.MOJ_ANTSZ,
                            t != null ? t.UTASITAS : h.UTASITAS,
                            t != null ? t.ADAG_NAPONTA : h.ADAG_NAPONTA,
                            h.FI_HISTORY,
                            p != null && nichek.TryGetValue(p.ID, out var niche) ? niche : null,
                            t != null ? t.MEDDIG_SZEDI : h.MEDDIG_SZEDI,
                            t != null ? t.EXTRA_BNO : h.EXTRA_BNO,
                            t != null ? t.BNOKOD : h.BNOKOD,
                            null,
                            null,
                            t?.FI_GYFEL_GYSE ?? h.ID_GYFEL_GYSE,
                            null);
                    }).ToList();
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetKorabbiGYSEk", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return null;
            }
        }

        /// <summary>
        /// The printed prescription form of saved prescription gyfelid (GYFEL_OEP of the patient):
        /// Header is the form's head (patient, entitlement boxes, TAJ, BNO, dates, stamp, journal
        /// number) as SVG text elements, Content the Rp. part (drug or magistral recipe, packaging
        /// and quantity, dosage, supplied-until date), ExtrCode the paper-prescription extra
        /// barcode, BarCode / BarCodeNumber the EESZT prescription id when the unit sends
        /// prescriptions to EESZT (unit parameter Y2 "I"). One sheet per saved prescription. The
        /// print time is stored in NYOMTATVA. An empty list when the prescription is not found or
        /// the form cannot be built.
        /// </summary>
        public List<ReceptDoksiClass> ReceptNyomtAdat(decimal beteg, decimal egyseg, decimal gyfelid, decimal id_kezelo)
        {
            // The list is created before the try, so every exit, failures included, returns it; it
            // holds at most one sheet.
            var lista = new List<ReceptDoksiClass>();
            try
            {
                // Loaded with tracking because NYOMTATVA is written back at the end. The FI_BETEG
                // condition means a prescription id of another patient is treated as not found.
                var g = db.GYFEL_OEP.FirstOrDefault(r => r.ID_GYFEL_OEP == gyfelid && r.FI_BETEG == beteg);
                if (g == null)
                {
                    // The user gets a popup and the caller an empty list; nothing is printed or
                    // stored.
                    As.SetPop("Nem azonosítható be a felírt recept!");
                    return lista;
                }
                var p = db.PUPHA_GYOGYSZ.AsNoTracking().FirstOrDefault(x => x.ID_GYOGYSZ == g.FI_GYOGYSZ);
                var pl = db.PUPHA_PLUSZ.AsNoTracking().FirstOrDefault(x => x.IF_GYOGYSZ == g.FI_GYOGYSZ);
                var b = db.BETEG.AsNoTracking().FirstOrDefault(x => x.ID_BETEG == beteg);
                // The postal code is read from _IRSZ by the patient's FI_IRSZ, cast to int for the
                // key. A missing patient, a missing FI_IRSZ or a missing _IRSZ row all leave it
                // "".
                string irsz = b?.FI_IRSZ == null ? "" : db._IRSZ.Where(i => i.ID_IRSZ == (int)b.FI_IRSZ.Value).Select(i => i.IRSZ).FirstOrDefault() ?? "";
                DateTime ldt_datum = g.FELIRVA;
                // Takes the newest card (highest ID_EUCARD) whose print validity covers the
                // prescription; null bounds are open. The lower bound is compared with the full
                // FELIRVA timestamp and the upper bound with its date only. A card valid until a
                // given day therefore still covers a prescription written later that same day.
                var eu = db.EU_CARD.AsNoTracking()
                    .Where(e => e.FI_BETEG == beteg
                        && (e.NYOMT_ERV_TOL == null || e.NYOMT_ERV_TOL <= ldt_datum)
                        && (e.NYOMT_ERV_IG == null || e.NYOMT_ERV_IG >= ldt_datum.Date))
                    .OrderByDescending(e => e.ID_EUCARD)
                    .FirstOrDefault();

                // Postal code and city are joined by a space, then the street follows after a
                // comma, and blank parts are dropped. For example, "1111", " Town " and "Street 1"
                // give "1111 Town, Street 1"; with no city and no code, only "Street 1" remains.
                string lakcim = string.Join(", ", new[]
                {
                    string.Join(" ", new[] { irsz, b?.VAROS }.Where(s => !string.IsNullOrWhiteSpace(s)).Select(s => s.Trim())),
                    b?.CIM?.Trim()
                }.Where(s => !string.IsNullOrEmpty(s)));

                // Without a specialist stamp there is no opinion date; 1900-01-01 is the stored
                // "no date" placeholder (SaveReceptPropEESZT).
                string pecset = g.SZAKV_PECSET ?? "";
                // With a stamp, ERV_DATUM is used when set and SZAKV_DATUM otherwise; with no
                // stamp, the date stays null whatever is stored.
                DateTime? szakvDatum = pecset == "" ? null : (g.ERV_DATUM ?? g.SZAKV_DATUM);
                if (szakvDatum?.Year <= 1900) szakvDatum = null;

                // A journal number stored on the prescription wins; otherwise it is read from the
                // event's HISTORY row, which gives "" when that row has none.
                string naplo = string.IsNullOrWhiteSpace(g.naploszam) ? GetNaploszam(g.FI_HISTORY) : g.naploszam;
                // A KOZGY_SZAM on the prescription overrides the one on the patient; a blank value
                // counts as missing.
                string kgySzam = !string.IsNullOrWhiteSpace(g.KOZGY_SZAM) ? g.KOZGY_SZAM : (b?.KOZGY_SZAM ?? "");
                // The printed box is the inverse of HELYETTESITHETO: "I" prints "N", and any other
                // value, null included, prints "I".
                string nemHelyettesitheto = g.HELYETTESITHETO == "I" ? "N" : "I";
                // Packaging codes that are null or not found in Gyfelcsomag fall back to "M".
                string csomagolas = g.CSOMAGOLAS != null && Gyfelcsomag.ContainsKey(g.CSOMAGOLAS) ? g.CSOMAGOLAS : "M";
                // The instruction is appended to the dosage after a comma. For example, DOZIS
                // "1x1" and UTASITAS "u" give "1x1, u"; a blank UTASITAS leaves DOZIS alone.
                string dozis = string.IsNullOrWhiteSpace(g.UTASITAS) ? g.DOZIS : g.DOZIS + ", " + g.UTASITAS;

                // When a card applies, EU card data take precedence over the patient's own
                // country, and lb_eu is "I" only when a card was found. tobb30 is "I" only for
                // NAPOKSZAMA above 30, so exactly 30 days prints "N".
                var model = new RecNyomtParamClass(
                    ls_nev: b?.BETEGNEV ?? "",
                    lakcim: lakcim,
                    szuldat: b == null ? "" : b.SZULDAT.ToString("yyyy.MM.dd"),
                    taj: b?.TAJ ?? "",
                    ls_datum: ldt_datum.ToString("yyyy.MM.dd"),
                    Naploszam: naplo,
                    ls_jog: g.JOGCIM,
                    ls_hely: nemHelyettesitheto,
                    ls_dozis: dozis,
                    li_db: (int)g.DBSZAM,
                    magi: ReceptSzoveg(p, pl),
                    il_history: g.FI_HISTORY,
                    ls_kgy: kgySzam,
                    ldt_kgy: b?.KOZGYOGY_ERV,
                    ls_allamp: eu?.ORSZAG ?? b?.FI_ORSZAG ?? "",
                    ls_euny: eu?.NYOMT_JEL ?? "",
                    ls_bizt: eu?.BIZT_SZAM ?? "",
                    lb_eu: eu != null ? "I" : "",
                    ldt_now: DateTime.Now,
                    ttt: p?.OEP_TTT ?? "",
                    tobb30: (g.NAPOKSZAMA ?? 0) > 30 ? "I" : "N",
                    semmi23: "",
                    fi_szakvelemeny: g.FI_SZAKVELEMENY,
                    ls_bno: g.bnokod,
                    szakv_pecset: pecset,
                    szakv_datum: szakvDatum,
                    oep_iso: p?.OEP_ISO ?? "",
                    csomagolas: csomagolas,
                    ls_eu: eu?.BIZT_AZON ?? "");

                // DBSZAM is truncated to int for the box count, so a fractional count loses its
                // fraction.
                int ll_doboz = (int)g.DBSZAM;
                // The supplied-until date is MEDDIG_SZEDI when set. Otherwise it is the
                // prescription day plus NAPOKSZAMA days: day D with 30 days gives D+30, and with
                // no day count it gives D itself.
                DateTime ellatva = g.MEDDIG_SZEDI ?? ldt_datum.Date.AddDays((double)(g.NAPOKSZAMA ?? 0));
                string header = GenerateSvgTextElements(1, model);
                string content = GenerateRpContent(model, 0, 0, 1, ll_doboz, 1, ellatva, ldt_datum);

                string extra = "";
                // The extra code has its own try, so a failure there is only logged and the sheet
                // is still produced with an empty extra code.
                try
                {
                    extra = Extra_kod(ldt_datum, model.taj, model.ls_bno ?? "", model.ls_jog, nemHelyettesitheto, model.ttt, model.li_db,
                        szakvDatum?.ToString("yyyy.MM.dd") ?? "", pecset);
                }
                catch (Exception ex)
                {
                    As.LogTableInsert("ReceptNyomtAdat", "Extra_kod", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                }

                // EESZT: an id already received for this prescription is reused; otherwise the
                // prescription is sent when the unit sends prescriptions to EESZT.
                EESZTvonalkod = "";
                EESZTvonalkodnumber = "";
                // Both barcode fields are cleared first, so a sheet never carries values left over
                // from an earlier call on this service instance.
                string receptId = db.EESZT_RECEPT.Where(e => e.FI_GYFEL_OEP == gyfelid).Select(e => (string?)e.RECEPTID).FirstOrDefault();
                if (!string.IsNullOrEmpty(receptId))
                {
                    EESZTvonalkodnumber = receptId;
                    EESZTvonalkod = GenerateBarcodeSvg(receptId, "1");
                }
                else if (As.GetEgysparam(egyseg, "Y2") == "I")
                {
                    // When no id is stored yet and unit parameter Y2 is "I", ReceptEESZTId is
                    // called with the prescription, operator and unit. Its returned text is shown
                    // as a popup whenever it differs from EESZTvonalkod.
                    string eRet = ReceptEESZTId(gyfelid, id_kezelo, egyseg, recept);
                    if (eRet != EESZTvonalkod)
                    {
                        As.SetPop(eRet);
                    }
                }

                // The sheet takes whatever barcode values are set at this point; they are "" when
                // no EESZT id is available.
                lista.Add(new ReceptDoksiClass(header, content, EESZTvonalkod, extra, EESZTvonalkodnumber));

                // The print time is written only after the sheet is in the list. If the update
                // then fails, the catch logs the error and the sheet is still returned.
                g.NYOMTATVA = DateTime.Now;
                // The JSON logged here already holds the new NYOMTATVA, even if the following save
                // fails.
                As.DbLog("GYFEL_OEP|" + g.ID_GYFEL_OEP.ToString(), "UPDATE", JsonConvert.SerializeObject(g), "ReceptNyomtAdat");
                db.SaveChanges();
            }
            catch (DbUpdateException ex)
            {
                As.LogTableInsert("ReceptNyomtAdat", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("ReceptNyomtAdat", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            return lista;
        }

        /// <summary>
        /// Entitlement label of a GYFEL_OEP / GYFEL_GYSE JOGCIM code; unknown codes stay as they are.
        /// </summary>
        private string JogcimNev(string jogcim)
        {
            // A null code gives "", and a code missing from GyfelJogcim is returned unchanged, so
            // it prints as the raw code.
            if (jogcim == null) return "";
            return GyfelJogcim.TryGetValue(jogcim, out var nev) ? nev : jogcim;
        }

        /// <summary>
        /// Active niche texts (OEP_NICHE) by PUPHAX product id (PUPHA_GYOGYSZ.ID).
        /// </summary>
        private Dictionary<decimal, string> NicheLeirasok(List<decimal> puphaxIds)
        {
            // An empty id list returns at once, without a query built on an empty IN list.
            if (puphaxIds.Count == 0) return new Dictionary<decimal, string>();
            // Only texts with AKTIV "I" count. When one product has several, grouping in memory
            // keeps the ID_OEP_NICHE order, so First picks the text with the lowest id.
            return db.Set<OEP_NICHE>()
                .Where(n => n.GYOGYSZ_ID != null && puphaxIds.Contains(n.GYOGYSZ_ID.Value) && n.AKTIV == "I")
                .OrderBy(n => n.ID_OEP_NICHE)
                .Select(n => new { Id = n.GYOGYSZ_ID.Value, n.LEIRAS })
                .AsNoTracking()
                .ToList()
                .GroupBy(n => n.Id)
                .ToDictionary(gr => gr.Key, gr => gr.First().LEIRAS);
        }

        /// <summary>
        /// The Rp. text of the form: "name (packaging)" for a drug; for a magistral preparation
        /// (MAGI "I") the name and, on the next lines, its recipe (PUPHA_PLUSZ MAGI1-3).
        /// </summary>
        private static string ReceptSzoveg(PUPHA_GYOGYSZ p, PUPHA_PLUSZ pl)
        {
            // Without a drug row, the Rp. text is empty.
            if (p == null) return "";
            string nev = (p.OEP_NEV ?? "").Trim();
            if (p.MAGI == "I")
            {
                // The three recipe parts are concatenated with no separator, each taking
                // PUPHA_PLUSZ before PUPHA_GYOGYSZ. If together they are blank, only the name
                // prints.
                string leiras = (pl?.MAGI1 ?? p.MAGI1 ?? "") + (pl?.MAGI2 ?? p.MAGI2 ?? "") + (pl?.MAGI3 ?? p.MAGI3 ?? "");
                return leiras.Trim() == "" ? nev : nev + "\n" + leiras;
            }
            // For example, OEP_NEV "Name" and OEP_KSZ " 20 x " give "Name (20 x)"; a blank OEP_KSZ
            // leaves just the name.
            return string.IsNullOrWhiteSpace(p.OEP_KSZ) ? nev : nev + " (" + p.OEP_KSZ.Trim() + ")";
        }
    }
}
