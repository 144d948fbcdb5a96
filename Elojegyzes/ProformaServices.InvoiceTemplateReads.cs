using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Data.Entities.Proforma;
using Elojegyzes.Models;
using static Elojegyzes.Models.ProformaModels;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elojegyzes
{
    /// <summary>
    /// What the Proforma page and the pro forma printout read: invoice templates ("előszámla",
    /// ELOSZLA) with their items (ELOSZLATETEL) and per-currency amounts (ELOSZLATETEL_DEVIZA),
    /// template items turned into pro forma lines, and the pro forma header (PROF) for a new or an
    /// existing pro forma. Like the rest of the class, a failed read shows a message, is logged
    /// and gives null.
    /// </summary>
    public partial class ProformaServices
    {
        /// <summary>
        /// Templates for maintenance, by name: those of the unit (linked in EGYSEG_ELOSZLA or
        /// owned through FI_EGYSEG), or all of them when egyseg is 0. Archived ones are listed too.
        /// </summary>
        public List<GetEloszlaRec> GetEloszlak(int egyseg)
        {
            try
            {
                var eloszlak = db.ELOSZLA.AsQueryable();
                if (egyseg > 0)
                {
                    decimal e = egyseg;
                    var kapcsolt = db.Set<EGYSEG_ELOSZLA>().Where(x => x.IF_EGYSEG == e).Select(x => x.IF_ELOSZLA);
                    eloszlak = eloszlak.Where(x => x.FI_EGYSEG == e || kapcsolt.Contains(x.ID_ELOSZLA));
                }
                return (from x in eloszlak
                        join p in db._PAVILON on x.FI_PAVILON equals (decimal?)p.ID_PAVILON into pj
                        from p in pj.DefaultIfEmpty()
                        orderby x.MEGNEV
                        select new GetEloszlaRec(
                            x.ID_ELOSZLA,
                            x.MEGNEV,
                            x.ERV_TOL,
                            x.ERV_IG,
                            x.ARCHIV,
                            x.MEGNEV_NAV,
                            x.ID_ELOSZLA_NEW,
                            x.FI_PAVILON,
                            x.FI_ELOSZLA_CSOPORT,
                            p != null ? p.PAVILONNEV : null)).ToList();
            }
            catch (Exception ex)
            {
                fe.As.SetPopmessage(fe.As.Cc("Nem sikerült az előszámlák lekérése!"));
                fe.As.LogTableInsert("GetEloszlak", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return null;
            }
        }

        /// <summary>
        /// One template for the edit form. Id 0 gives a blank new template (valid from today, not
        /// archived), which SaveEloszla inserts.
        /// </summary>
        public GetEloszlaRec GetEloszlak(decimal id)
        {
            if (id == 0)
                return new GetEloszlaRec(0, "", DateTime.Today, null, "N", "", null, null, null, null);
            try
            {
                return (from x in db.ELOSZLA
                        join p in db._PAVILON on x.FI_PAVILON equals (decimal?)p.ID_PAVILON into pj
                        from p in pj.DefaultIfEmpty()
                        where x.ID_ELOSZLA == id
                        select new GetEloszlaRec(
                            x.ID_ELOSZLA,
                            x.MEGNEV,
                            x.ERV_TOL,
                            x.ERV_IG,
                            x.ARCHIV,
                            x.MEGNEV_NAV,
                            x.ID_ELOSZLA_NEW,
                            x.FI_PAVILON,
                            x.FI_ELOSZLA_CSOPORT,
                            p != null ? p.PAVILONNEV : null)).FirstOrDefault();
            }
            catch (Exception ex)
            {
                fe.As.SetPopmessage(fe.As.Cc("Nem sikerült az előszámla adatainak lekérése!"));
                fe.As.LogTableInsert("GetEloszlak", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return null;
            }
        }

        /// <summary>
        /// The template's items in item-number order, one row per currency amount (an item
        /// without currency rows gives one row with its own OSSZEG in the base currency).
        /// </summary>
        public List<GetEloszlaTetel> GetEloszlaTetel(decimal eloszla)
        {
            try
            {
                var tetelek = db.ELOSZLATETEL.Where(t => t.IF_ELOSZLA == eloszla).OrderBy(t => t.ID_BSRSZ).AsNoTracking().ToList();
                var devizak = db.ELOSZLATETEL_DEVIZA.Where(d => d.FI_ELOSZLA == eloszla).OrderBy(d => d.ID).AsNoTracking().ToList();
                var nevek = TetelNevek(tetelek);
                var sorok = new List<GetEloszlaTetel>();
                foreach (var t in tetelek)
                {
                    var tDevizak = devizak.Where(d => d.FI_BSRSZ == t.ID_BSRSZ).ToList();
                    if (tDevizak.Count == 0)
                        sorok.Add(TetelSor(t, nevek.alap, t.OSSZEG, nevek));
                    else
                        sorok.AddRange(tDevizak.Select(d => TetelSor(t, d.FI_DEVIZA, d.OSSZEG, nevek)));
                }
                return sorok;
            }
            catch (Exception ex)
            {
                fe.As.SetPopmessage(fe.As.Cc("Nem sikerült a tétel adatainak lekérése!"));
                fe.As.LogTableInsert("GetEloszlaTetel", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return null;
            }
        }

        /// <summary>
        /// One item of the template for the edit form, with its base-currency amount (or its first
        /// currency amount, or its own OSSZEG). Null when the item does not exist yet.
        /// </summary>
        public GetEloszlaTetel GetEloszlaTetelOne(decimal eloszla, decimal bsrsz)
        {
            try
            {
                var t = db.ELOSZLATETEL.AsNoTracking().FirstOrDefault(x => x.IF_ELOSZLA == eloszla && x.ID_BSRSZ == bsrsz);
                if (t == null)
                    return null;
                var nevek = TetelNevek(new List<ELOSZLATETEL> { t });
                var devizak = db.ELOSZLATETEL_DEVIZA.Where(d => d.FI_ELOSZLA == eloszla && d.FI_BSRSZ == bsrsz).OrderBy(d => d.ID).AsNoTracking().ToList();
                var d = devizak.FirstOrDefault(x => x.FI_DEVIZA == nevek.alap) ?? devizak.FirstOrDefault();
                return d == null ? TetelSor(t, nevek.alap, t.OSSZEG, nevek) : TetelSor(t, d.FI_DEVIZA, d.OSSZEG, nevek);
            }
            catch (Exception ex)
            {
                fe.As.SetPopmessage(fe.As.Cc("Nem sikerült a tétel adatainak lekérése!"));
                fe.As.LogTableInsert("GetEloszlaTetelOne", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return null;
            }
        }

        /// <summary>
        /// The item's per-currency amounts with the currency names (empty for a new item).
        /// </summary>
        public List<GetEloszlaTetelDeviza> GetEloszlaTetelDeviza(decimal eloszla, decimal bsrsz)
        {
            try
            {
                return (from d in db.ELOSZLATETEL_DEVIZA
                        join dv in db.DEVIZA on d.FI_DEVIZA equals dv.ID_DEVIZA into dvj
                        from dv in dvj.DefaultIfEmpty()
                        where d.FI_ELOSZLA == eloszla && d.FI_BSRSZ == bsrsz
                        orderby d.ID
                        select new GetEloszlaTetelDeviza(
                            d.ID,
                            d.FI_ELOSZLA,
                            d.FI_DEVIZA,
                            d.OSSZEG,
                            dv != null ? dv.MEGNEV : null,
                            d.FI_BSRSZ,
                            d.TetelId)).ToList();
            }
            catch (Exception ex)
            {
                fe.As.SetPopmessage(fe.As.Cc("Nem sikerült a devizák lekérése!"));
                fe.As.LogTableInsert("GetEloszlaTetelDeviza", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return null;
            }
        }

        /// <summary>
        /// Templates a pro forma can be filled from, by name: not archived, valid today, and
        /// belonging to the unit (EGYSEG_ELOSZLA or FI_EGYSEG; every template when egyseg is 0).
        /// The currency is not a filter here: the amounts are taken in it when a template is
        /// chosen (GetEloszlaToProformaOne).
        /// </summary>
        public List<GetEloszlaSimple> GetEloszlaToProformaSimple(decimal egyseg, string deviza)
        {
            try
            {
                DateTime ma = DateTime.Today;
                var eloszlak = db.ELOSZLA.Where(x => (x.ARCHIV == null || x.ARCHIV != "I") && x.ERV_TOL <= ma && (x.ERV_IG == null || x.ERV_IG >= ma));
                if (egyseg > 0)
                {
                    var kapcsolt = db.Set<EGYSEG_ELOSZLA>().Where(x => x.IF_EGYSEG == egyseg).Select(x => x.IF_ELOSZLA);
                    eloszlak = eloszlak.Where(x => x.FI_EGYSEG == egyseg || kapcsolt.Contains(x.ID_ELOSZLA));
                }
                return eloszlak.OrderBy(x => x.MEGNEV).Select(x => new GetEloszlaSimple(x.ID_ELOSZLA, x.MEGNEV)).ToList();
            }
            catch (Exception ex)
            {
                fe.As.SetPopmessage(fe.As.Cc("Nem sikerült az előszámlák lekérése!"));
                fe.As.LogTableInsert("GetEloszlaToProformaSimple", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return null;
            }
        }

        /// <summary>
        /// The template's items valid today as pro forma lines (1 piece each) priced in the given
        /// currency: the item's amount in that currency, or for the base currency (or no currency
        /// given) its own OSSZEG when it has no row for it. Items without a price in the currency
        /// are left out. The line keeps the template and item number (FI_SABLON,
        /// FI_ELOSZLATETEL_BSRSZ); VAT is computed from the item's rate as SaveProforma does.
        /// </summary>
        public List<ProformaTetelRec> GetEloszlaToProformaOne(decimal eloszla, string deviza)
        {
            try
            {
                DateTime ma = DateTime.Today;
                var tetelek = db.ELOSZLATETEL
                    .Where(t => t.IF_ELOSZLA == eloszla && t.ERV_TOL <= ma && (t.ERV_IG == null || t.ERV_IG >= ma))
                    .OrderBy(t => t.ID_BSRSZ).AsNoTracking().ToList();
                var devizak = db.ELOSZLATETEL_DEVIZA.Where(d => d.FI_ELOSZLA == eloszla).AsNoTracking().ToList();
                string alap = AlapDeviza();
                bool alapDeviza = string.IsNullOrEmpty(deviza) || deviza == alap;
                var afaIds = tetelek.Select(t => t.FI_AFA).Where(a => a != null).Distinct().ToList();
                var afak = db.AFA.Where(a => afaIds.Contains(a.ID_AFA)).Select(a => new { a.ID_AFA, a.SZAZALEK }).ToList()
                    .ToDictionary(a => a.ID_AFA, a => a.SZAZALEK ?? 0);

                var sorok = new List<ProformaTetelRec>();
                short sorszam = 0;
                foreach (var t in tetelek)
                {
                    var d = devizak.FirstOrDefault(x => x.FI_BSRSZ == t.ID_BSRSZ && x.FI_DEVIZA == (alapDeviza ? alap : deviza));
                    decimal? ar = d != null ? d.OSSZEG : (alapDeviza ? t.OSSZEG : null);
                    if (ar == null)
                        continue;
                    decimal szazalek = t.FI_AFA != null && afak.TryGetValue(t.FI_AFA, out var sz) ? sz : 0;
                    decimal osszeg = ar.Value;
                    decimal afa = osszeg != 0 && szazalek != 0 ? osszeg * szazalek / 100 : 0;
                    sorszam++;
                    sorok.Add(new ProformaTetelRec(
                        sorszam,
                        0,
                        t.FI_AFA,
                        null,
                        null,
                        null,
                        "I",
                        t.MEGNEV,
                        1,
                        "db",
                        osszeg,
                        osszeg,
                        afa,
                        null,
                        t.KONTIR,
                        t.FI_JAV_BEAVTIP,
                        null,
                        null,
                        null,
                        t.IF_ELOSZLA,
                        t.ID_BSRSZ,
                        t.FSZLA,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null,
                        t.MEGNEV_NAV,
                        osszeg,
                        null,
                        t.FI_JAV_BEAVTIP));
                }
                return sorok;
            }
            catch (Exception ex)
            {
                fe.As.SetPopmessage(fe.As.Cc("Nem sikerült az előszámla tételeinek lekérése!"));
                fe.As.LogTableInsert("GetEloszlaToProformaOne", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return null;
            }
        }

        /// <summary>
        /// Header of a new pro forma for a visit: the patient as partner (name, address, TAJ), the
        /// visit's doctor and unit, today's dates, the base currency and no amount yet.
        /// </summary>
        public ProformaSzamlaFejRec GetProformaFejNew(decimal id_history)
        {
            try
            {
                var h = db.HISTORY.AsNoTracking().FirstOrDefault(x => x.ID_HISTORY == id_history);
                if (h == null)
                    return null;
                var b = db.BETEG.AsNoTracking().FirstOrDefault(x => x.ID_BETEG == h.FI_BETEG);
                string irsz = b?.FI_IRSZ == null ? null : db._IRSZ.Where(i => i.ID_IRSZ == (int)b.FI_IRSZ.Value).Select(i => i.IRSZ).FirstOrDefault();
                DateTime ma = DateTime.Today;
                return new ProformaSzamlaFejRec(
                    b?.BETEGNEV,
                    irsz,
                    b?.VAROS,
                    b?.CIM,
                    null,
                    null,
                    ma,
                    ma,
                    0,
                    null,
                    h.FI_KEZELOORVOS,
                    AlapDeviza(),
                    null,
                    null,
                    null,
                    b?.TAJ,
                    null,
                    null,
                    null,
                    null,
                    h.FI_BETEG,
                    h.ID_HISTORY,
                    h.FI_EGYSEG,
                    DateTime.Now,
                    null,
                    null,
                    null);
            }
            catch (Exception ex)
            {
                fe.As.SetPopmessage(fe.As.Cc("Nem sikerült a proforma adatok lekérése!"));
                fe.As.LogTableInsert("GetProformaFejNew", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return null;
            }
        }

        /// <summary>
        /// Header of a stored pro forma (for editing and printing), with the patient's TAJ.
        /// </summary>
        public ProformaSzamlaFejRec GetProformaFejEdit(decimal idprof)
        {
            try
            {
                return (from p in db.PROF
                        join b in db.BETEG on p.FI_BETEG equals (decimal?)b.ID_BETEG into bj
                        from b in bj.DefaultIfEmpty()
                        where p.ID_PROF == idprof
                        select new ProformaSzamlaFejRec(
                            p.PARTNERNEV,
                            p.IRSZ,
                            p.PARTNERHELY,
                            p.PARTNERCIM,
                            p.ADOSZAM,
                            p.EMAIL,
                            p.TELJDATUM,
                            p.FIZHATAR,
                            p.DEVOSSZEG,
                            p.FI_FIZMOD,
                            p.FI_ORVOS,
                            p.FI_DEVIZA,
                            p.SZLA,
                            p.MEGJEGYZES,
                            p.FI_GYUJTO,
                            b != null ? b.TAJ : null,
                            p.NET_KOD,
                            p.FI_BIZTOSITOK,
                            p.KEDVEZMENY_NEV,
                            p.KEDVEZMENY_SZAZALEK,
                            p.FI_BETEG,
                            p.FI_HISTORY,
                            p.FI_EGYSEG,
                            p.SZLADATUM,
                            p.SZT,
                            p.SZLA_SZT,
                            p.JOGCIM)).FirstOrDefault();
            }
            catch (Exception ex)
            {
                fe.As.SetPopmessage(fe.As.Cc("Nem sikerült a proforma adatok lekérése!"));
                fe.As.LogTableInsert("GetProformaFejEdit", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return null;
            }
        }

        /// <summary>
        /// The base currency (DEVIZA.ALAP "I"), "HUF" when none is marked.
        /// </summary>
        private string AlapDeviza()
        {
            return db.DEVIZA.Where(d => d.ALAP == "I").Select(d => d.ID_DEVIZA).FirstOrDefault() ?? "HUF";
        }

        private (string alap, Dictionary<decimal, string> beav, Dictionary<decimal, string> test, Dictionary<string, string> deviza) TetelNevek(List<ELOSZLATETEL> tetelek)
        {
            var beavIds = tetelek.Where(t => t.FI_BEAV != null).Select(t => t.FI_BEAV.Value).Distinct().ToList();
            var testIds = tetelek.Where(t => t.FI_TESTID != null).Select(t => t.FI_TESTID.Value).Distinct().ToList();
            var beav = db._BEAV.Where(b => beavIds.Contains(b.ID_BEAV)).Select(b => new { b.ID_BEAV, b.BEAVNEV }).ToList()
                .ToDictionary(b => b.ID_BEAV, b => b.BEAVNEV);
            var test = db.TEST0.Where(t => testIds.Contains(t.TESTID)).Select(t => new { t.TESTID, t.MEGNEVEZES }).ToList()
                .GroupBy(t => t.TESTID).ToDictionary(g => g.Key, g => g.First().MEGNEVEZES);
            var deviza = db.DEVIZA.Select(d => new { d.ID_DEVIZA, d.MEGNEV }).ToList()
                .ToDictionary(d => d.ID_DEVIZA, d => d.MEGNEV);
            return (AlapDeviza(), beav, test, deviza);
        }

        private static GetEloszlaTetel TetelSor(ELOSZLATETEL t, string fiDeviza, decimal? osszeg,
            (string alap, Dictionary<decimal, string> beav, Dictionary<decimal, string> test, Dictionary<string, string> deviza) nevek)
        {
            return new GetEloszlaTetel(
                t.ID_BSRSZ,
                t.IF_ELOSZLA,
                t.FI_AFA,
                t.ERV_TOL,
                t.ERV_IG,
                osszeg,
                t.MEGNEV,
                t.FSZLA,
                t.KONTIR,
                t.FI_JAV_BEAVTIP,
                t.FI_BEAV,
                t.FI_TESTID,
                t.MEGNEV_NAV,
                fiDeviza,
                osszeg,
                t.FI_AFA,
                t.FI_BEAV != null && nevek.beav.TryGetValue(t.FI_BEAV.Value, out var bn) ? bn : null,
                t.FI_TESTID != null && nevek.test.TryGetValue(t.FI_TESTID.Value, out var tn) ? tn : null,
                fiDeviza != null && nevek.deviza.TryGetValue(fiDeviza, out var dn) ? dn : null,
                t.Id);
        }
    }
}
