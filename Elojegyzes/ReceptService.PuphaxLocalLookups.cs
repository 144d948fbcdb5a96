using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Elojegyzes
{
    /// <summary>
    /// The prescription row built from the page's save record, and the local-table versions of
    /// the PUPHAX calls (used when UseLocalPuphax is "I"), read from the PUPHAX_* tables the way
    /// the drug database links them: product (TERMEK, by TTT) → subsidy base (TAMALAP) →
    /// subsidy category (KATEGTAM) → EU point (EUHOZZAR → EUPONTOK) → its indications
    /// (EUINDIKACIOK), BNO codes (BNOHOZZAR → BNOKODOK) and entitlement rules (EUJOGHOZZAR).
    /// </summary>
    public partial class ReceptService
    {
        /// <summary>
        /// Fills a new GYFEL_OEP row from the prescription form (the reverse of LoadReceptByPrev).
        /// The key is left for the database to assign; the row is stored as a saved ("TAROLT" I),
        /// not yet EESZT-sent ("E_TIPUS" N), live ("archiv"/"TOROLT" N) prescription.
        /// </summary>
        public GYFEL_OEP SaveReceptProp(GYFEL_OEP recept, ReceptSaveRecord e, decimal id_kezelo)
        {
            recept.FI_GYOGYSZ = e.ID_GYOGYSZ;
            recept.FI_BETEG = e.Id_Beteg;
            recept.FI_HISTORY = e.Id_Esem;
            recept.FI_KEZELO = id_kezelo;
            // Zero or negative opinion ids are stored as no link, as in SaveGYSE.
            recept.FI_SZAKVELEMENY = e.SzakvelemenyId > 0 ? e.SzakvelemenyId : null;
            recept.CSOMAGOLAS = e.KiszerelesMennyisegEgyseg;
            recept.DBSZAM = e.FelirtMennyiseg;
            recept.DOZIS = e.Adagolas;
            recept.FELIRVA = DateTime.Now;
            recept.JOGCIM = e.Jogcim;
            recept.HELYETTESITHETO = e.Helyettesitheto;
            recept.KOD = "";
            recept.TAROLT = "I";
            recept.ADAG1 = e.Napiszam;
            recept.ADAG_NAPONTA = e.Napiszam;
            recept.NAPOKSZAMA = e.EllatottNapok;
            recept.MEDDIG_SZEDI = e.EllatottVege;
            recept.KIVALTHATO = e.KivlthVegeDatum;
            recept.bnokod = e.BnoKod;
            recept.SZAKV_PECSET = e.SzakorvPecsetszam ?? "";
            // Without a specialist stamp there is no opinion date (LoadReceptByPrev reads
            // ERV_DATUM, then SZAKV_DATUM).
            if (recept.SZAKV_PECSET == "")
            {
                recept.SZAKV_DATUM = null;
                recept.ERV_DATUM = null;
            }
            else
            {
                recept.SZAKV_DATUM = e.SzakvelemenyDatum;
                recept.ERV_DATUM = e.SzakvelemenyDatum;
            }
            recept.KOZGY_SZAM = e.IgazolvanyErtek ?? "";
            recept.MOJ_ANTSZ = "";
            recept.EXTRA_BNO = "";
            recept.UTASITAS = e.OvosUtasitas ?? "";
            recept.E_TIPUS = "N";
            recept.archiv = "N";
            recept.TOROLT = "N";
            return recept;
        }

        #region Local PUPHAX tables

        /// <summary>BNO codes of the product's EU points (in the PUPHAX tables a BNO code is linked to a product only through its EU points).</summary>
        public ICollection<Prescription_ICDDto> SearchICDsLocal(string drugTTT)
        {
            return PuphaxBnoKodok(PuphaxEuPontIds(drugTTT));
        }

        /// <summary>BNO codes that the product's EU points allow (the codes an EU-point prescription may carry).</summary>
        public ICollection<Prescription_ICDDto> SearchICDsToEUScoreLocal(string drugTTT)
        {
            var euPontIds = PuphaxEuPontIds(drugTTT);
            // Only EU points that are themselves in force.
            var elo = db.PUPHAX_EUPONTOK
                .Where(p => euPontIds.Contains(p.ID))
                .Select(p => new { p.ID, p.TORLES_DT })
                .ToList()
                .Where(p => NincsTorolve(p.TORLES_DT))
                .Select(p => p.ID)
                .ToList();
            return PuphaxBnoKodok(elo);
        }

        /// <summary>
        /// The product's EU points with their indication texts (in NDX order) and the subsidy
        /// percentage of the category that refers to them.
        /// </summary>
        public ICollection<Puphax_EUPontokDto> SearchEUPointsLocal(string drugTTT)
        {
            var kategoriak = PuphaxKategoriak(drugTTT);
            var kategIds = kategoriak.Select(k => k.ID).ToList();

            var hozzar = db.PUPHAX_EUHOZZAR
                .Where(h => kategIds.Contains(h.KATEGTAM_ID))
                .Select(h => new { h.KATEGTAM_ID, h.EUPONT_ID, h.TORLES_DT })
                .ToList()
                .Where(h => NincsTorolve(h.TORLES_DT))
                .ToList();
            var euPontIds = hozzar.Select(h => h.EUPONT_ID).Distinct().ToList();

            var pontok = db.PUPHAX_EUPONTOK
                .Where(p => euPontIds.Contains(p.ID))
                .ToList()
                .Where(p => NincsTorolve(p.TORLES_DT))
                .ToList();

            var indikaciok = db.PUPHAX_EUINDIKACIOK
                .Where(i => euPontIds.Contains(i.EUPONT_ID))
                .ToList()
                .Where(i => NincsTorolve(i.TORLES_DT))
                .ToList();

            var result = new List<Puphax_EUPontokDto>();
            foreach (var p in pontok)
            {
                // The subsidy percentage comes from the first category (in category order) that
                // points to this EU point.
                var kategoria = hozzar
                    .Where(h => h.EUPONT_ID == p.ID)
                    .Select(h => kategoriak.FirstOrDefault(k => k.ID == h.KATEGTAM_ID))
                    .Where(k => k != null)
                    .OrderBy(k => k.KATEGORIA)
                    .FirstOrDefault();

                var leiras = string.Join(" ", indikaciok
                    .Where(i => i.EUPONT_ID == p.ID)
                    .OrderBy(i => ToInt(i.NDX) ?? int.MaxValue)
                    .Select(i => (i.LEIRAS ?? "").Trim())
                    .Where(s => s != ""));

                result.Add(new Puphax_EUPontokDto
                {
                    ID = ToInt(p.ID) ?? 0,
                    Pontszam = ToInt(p.PONTSZAM) ?? 0,
                    Perjelzes = p.PERJELZES?.Trim(),
                    Feliras = p.FELIRAS?.Trim(),
                    Megjegyzes = p.MEGJEGYZES?.Trim(),
                    EuIndikacio_Leiras = leiras,
                    TamogatasMerteke = kategoria == null ? null : ToInt(kategoria.TAMSZAZ)
                });
            }
            return result.OrderBy(r => r.Pontszam).ThenBy(r => r.ID).ToList();
        }

        /// <summary>
        /// The product's subsidy categories with their age and sex limits, and its ISO class
        /// (name, sidedness, and the wear period from the ISO book's EKMIN/EKMAX).
        /// </summary>
        public ICollection<LifespanAgeDto> GetLifeSpanByTTTLocal(string drugTTT)
        {
            var termekek = PuphaxTermekek(drugTTT);
            var iso = termekek.Select(t => (t.ISO ?? "").Trim()).FirstOrDefault(s => s != "") ?? "";
            PUPHAX_ISOKONYV isoRow = iso == ""
                ? null
                : db.PUPHAX_ISOKONYV.Where(i => i.ISO == iso).ToList()
                    .Where(i => NincsTorolve(i.TORLES_DT))
                    .OrderByDescending(i => i.ID)
                    .FirstOrDefault();

            string lifespan = "";
            if (isoRow != null)
            {
                var min = (isoRow.EKMIN ?? "").Trim();
                var max = (isoRow.EKMAX ?? "").Trim();
                lifespan = min == max || max == "" ? min : (min == "" ? max : min + "-" + max);
            }

            int order = 0;
            return PuphaxKategoriak(drugTTT)
                .OrderBy(k => k.KATEGORIA)
                .Select(k => new LifespanAgeDto
                {
                    Id = ToInt(k.ID) ?? 0,
                    Lifespan = lifespan,
                    Min_Age = ToInt(k.MIN_ELETKOR),
                    Max_Age = ToInt(k.MAX_ELETKOR),
                    Category = k.KATEGORIA?.Trim(),
                    Order = ++order,
                    Nem = ToInt(k.NEM),
                    Oldalisag = isoRow == null ? null : ToInt(isoRow.OLDALISAG),
                    ISO = iso,
                    ISOName = isoRow?.MEGNEVEZES?.Trim()
                })
                .ToList();
        }

        /// <summary>
        /// True when one of the product's EU points has an entitlement rule naming a specialist
        /// qualification (SZAKV_ID), i.e. the prescription needs a specialist opinion that can be
        /// issued here.
        /// </summary>
        public bool IsPatientAdviceCreatableByTTTLocal(string drugTTT)
        {
            var euPontIds = PuphaxEuPontIds(drugTTT);
            if (euPontIds.Count == 0)
                return false;
            return db.PUPHAX_EUJOGHOZZAR
                .Where(j => euPontIds.Contains(j.EUPONT_ID))
                .Select(j => new { j.SZAKV_ID, j.TORLES_DT })
                .ToList()
                .Any(j => NincsTorolve(j.TORLES_DT) && !string.IsNullOrWhiteSpace(j.SZAKV_ID));
        }

        /// <summary>Product rows of the TTT code that are valid today.</summary>
        private List<PUPHAX_TERMEK> PuphaxTermekek(string drugTTT)
        {
            var ttt = (drugTTT ?? "").Trim();
            if (ttt == "")
                return new List<PUPHAX_TERMEK>();
            return db.PUPHAX_TERMEK
                .Where(t => t.TTT == ttt)
                .ToList()
                .Where(t => NincsTorolve(t.TORLES_DT) && ErvenyesMa(t.ERV_KEZD, t.ERV_VEGE))
                .ToList();
        }

        /// <summary>Subsidy categories of the product's subsidy bases valid today.</summary>
        private List<PUPHAX_KATEGTAM> PuphaxKategoriak(string drugTTT)
        {
            var termekIds = PuphaxTermekek(drugTTT).Select(t => t.ID).ToList();
            if (termekIds.Count == 0)
                return new List<PUPHAX_KATEGTAM>();

            var tamalapIds = db.PUPHAX_TAMALAP
                .Where(t => termekIds.Contains(t.TERMEK_ID))
                .Select(t => new { t.ID, t.ERV_KEZD, t.ERV_VEGE, t.TORLES_DT })
                .ToList()
                .Where(t => NincsTorolve(t.TORLES_DT) && ErvenyesMa(t.ERV_KEZD, t.ERV_VEGE))
                .Select(t => t.ID)
                .ToList();
            if (tamalapIds.Count == 0)
                return new List<PUPHAX_KATEGTAM>();

            return db.PUPHAX_KATEGTAM
                .Where(k => tamalapIds.Contains(k.TAMALAP_ID))
                .ToList()
                .Where(k => NincsTorolve(k.TORLES_DT))
                .ToList();
        }

        /// <summary>EU point ids referred to by the product's current subsidy categories.</summary>
        private List<string> PuphaxEuPontIds(string drugTTT)
        {
            var kategIds = PuphaxKategoriak(drugTTT).Select(k => k.ID).ToList();
            if (kategIds.Count == 0)
                return new List<string>();
            return db.PUPHAX_EUHOZZAR
                .Where(h => kategIds.Contains(h.KATEGTAM_ID))
                .Select(h => new { h.EUPONT_ID, h.TORLES_DT })
                .ToList()
                .Where(h => NincsTorolve(h.TORLES_DT) && !string.IsNullOrWhiteSpace(h.EUPONT_ID))
                .Select(h => h.EUPONT_ID)
                .Distinct()
                .ToList();
        }

        /// <summary>The BNO codes linked to the given EU points, one per code, in code order.</summary>
        private List<Prescription_ICDDto> PuphaxBnoKodok(List<string> euPontIds)
        {
            if (euPontIds.Count == 0)
                return new List<Prescription_ICDDto>();

            var bnoIds = db.PUPHAX_BNOHOZZAR
                .Where(h => euPontIds.Contains(h.EUPONT_ID))
                .Select(h => new { h.BNO_ID, h.TORLES_DT })
                .ToList()
                .Where(h => NincsTorolve(h.TORLES_DT))
                .Select(h => h.BNO_ID)
                .Distinct()
                .ToList();
            if (bnoIds.Count == 0)
                return new List<Prescription_ICDDto>();

            return db.PUPHAX_BNOKODOK
                .Where(b => bnoIds.Contains(b.ID))
                .ToList()
                .Where(b => NincsTorolve(b.TORLES_DT))
                .GroupBy(b => (b.KOD ?? "").Trim())
                .Select(g => g.First())
                .OrderBy(b => (b.KOD ?? "").Trim())
                .Select(b => new Prescription_ICDDto
                {
                    Id = ToInt(b.ID) ?? 0,
                    Code = (b.KOD ?? "").Trim(),
                    Name = (b.LEIRAS ?? "").Trim()
                })
                .ToList();
        }

        private static readonly string[] PuphaxDatumFormak =
        {
            "yyyy.MM.dd", "yyyy.MM.dd.", "yyyy-MM-dd", "yyyyMMdd", "yyyy.MM.dd HH:mm:ss", "yyyy-MM-dd HH:mm:ss",
            "yyyy-MM-ddTHH:mm:ss", "M/d/yyyy", "M/d/yyyy h:mm:ss tt", "d/M/yyyy"
        };

        /// <summary>PUPHAX dates are stored as text; an empty or unreadable value gives null.</summary>
        private static DateTime? PuphaxDatum(string s)
        {
            s = (s ?? "").Trim();
            if (s == "")
                return null;
            if (DateTime.TryParseExact(s, PuphaxDatumFormak, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d))
                return d;
            if (DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
                return d;
            return null;
        }

        /// <summary>A row without a deletion date (TORLES_DT) is in force.</summary>
        private static bool NincsTorolve(string torlesDt)
        {
            var d = PuphaxDatum(torlesDt);
            return d == null ? string.IsNullOrWhiteSpace(torlesDt) : d.Value.Date > DateTime.Today;
        }

        /// <summary>Valid today: started (or no start) and not ended (or no end). Unreadable dates do not exclude the row.</summary>
        private static bool ErvenyesMa(string kezd, string vege)
        {
            var k = PuphaxDatum(kezd);
            var v = PuphaxDatum(vege);
            return (k == null || k.Value.Date <= DateTime.Today) && (v == null || v.Value.Date >= DateTime.Today);
        }

        private static int? ToInt(string s)
        {
            s = (s ?? "").Trim();
            if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i))
                return i;
            if (decimal.TryParse(s.Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out var d))
                return (int)d;
            return null;
        }

        #endregion
    }
}
