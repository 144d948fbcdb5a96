/*
 * Runs asynchronous queries against the injected EloDbContext and shapes the rows into the
 * program's records. These cover a worker's current role label, event lists for a worker or a
 * patient, workers with a "K" role starting in a time window, a licence printout, and a few counts
 * and flags. Each method builds one or two LINQ queries for EF Core to translate, then does any
 * leftover null defaulting or record building in memory after the await. The methods share only
 * the context, so call order does not matter, but as with any DbContext they must not run
 * concurrently on one instance.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Elojegyzes.Models.Fesz;
using static Elojegyzes.Models.Model;
using LinqToDB.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Elojegyzes.StaticFunctions;

namespace Elojegyzes.AsyncServices;

/// <summary>
/// Both constructor parameters are captured for the lifetime of the instance; every query below
/// goes through Db.
/// </summary>
public class FESZServiceAsync(EloDbContext Db, AdminService As)
{
    /// <summary>
    /// Returns the first row of two concatenated queries, or a record of empty strings and a null
    /// identifier when neither matches. The first branch keeps roles whose ENG_TIPUS contains tipus
    /// and whose VALID_BETAG to VALID_KILEPES range covers DateTime.Now. The second branch has no
    /// date bounds and is a fallback on engt. No ordering is applied before Take(1).
    /// </summary>
    public async Task<FeszMunkavallaloRec> MunkasAsync(int id, string tipus)
    {
        // Only evaluated when tipus is neither "V" nor "S", because the conditional on the next
        // line short-circuits.
        var cde = from mc in Db.FE_DOLGOZO
                  where mc.FI_MUNKAVALLALO == id
                  select mc.FI_ENG_NYILV;
        // With tipus "V", engt is "V". With tipus "X", engt is the worker's FI_ENG_NYILV, or ""
        // when there is no FE_DOLGOZO row or the value is null. The second branch then keeps roles
        // whose ENG_TIPUS occurs inside engt.
        var engt = new[] { "V", "S" }.Contains(tipus) ? tipus : await cde.FirstOrDefaultAsync() ?? "";
        // The label is TIPUS with " (POZICIO)" appended only when POZICIO is not null. For
        // example, TIPUS "A" and POZICIO "B" give "A (B)".
        return await (from mc in Db.FE_MUNKAKOR
                join d in Db.FE_MUNKAVALLALO on mc.FI_MUNKAVALLALO equals d.ID_MUNKAVALLALO
                where mc.FI_MUNKAVALLALO == id && mc.ENG_TIPUS.Contains(tipus)
                      && mc.VALID_BETAG <= DateTime.Now && mc.VALID_KILEPES > DateTime.Now
                select new FeszMunkavallaloRec(d.MUNKAVALLALO_NEV, mc.TIPUS + (d.POZICIO != null ? " (" + d.POZICIO + ")" : null), d.AZONOSITO))
            .Concat(from mc in Db.FE_MUNKAKOR
                    join d in Db.FE_MUNKAVALLALO on mc.FI_MUNKAVALLALO equals d.ID_MUNKAVALLALO
                    where mc.FI_MUNKAVALLALO == id && engt.Contains(mc.ENG_TIPUS)
                    select new FeszMunkavallaloRec(d.MUNKAVALLALO_NEV, mc.TIPUS + (d.POZICIO != null ? " (" + d.POZICIO + ")" : null), d.AZONOSITO))
                .Take(1)
                .FirstOrDefaultAsync() ?? new FeszMunkavallaloRec("", "", null);
    }

    /// <summary>
    /// Loads the worker's recent events from SecurityService and marks each one's confidentiality.
    /// The text column falls back to vizsgalat when vizsgNagyNev is null.
    /// </summary>
    public async Task<List<FeszEsemenyek>> GetFeszEsemenyekAsync(int dolgozo)
    {
        // fiBeteg stays at its default when no FE_DOLGOZO row has this ID_DOLGOZO, so the BETEG
        // filter below then matches only that default key.
        var fiBeteg = await Db.FE_DOLGOZO
            .Where(o => o.ID_DOLGOZO == dolgozo)
            .Select(o => o.FI_BETEG)
            .FirstOrDefaultAsync();

        var secService = new SecurityService(Db);
        // items is awaited through ToListAsync below, so it must be a database query that can
        // still be composed, not an in-memory list.
        var items = secService.Get_DolgozoFrissEsemenyek_Dolg(dolgozo);

        // A left join to BETEG, so events without a matching patient row still come through.
        // bizalmas becomes "I" only when the event's value is exactly 1, otherwise "N".
        var halalItems = await items
            .GroupJoin(Db.BETEG.Where(beteg => beteg.ID_BETEG == fiBeteg), esemeny => esemeny.fi_beteg,
                beteg => beteg.ID_BETEG,
                (esemeny, betegek) => new { esemeny, betegek })
            .SelectMany(
                x => x.betegek.DefaultIfEmpty(),
                (g, beteg) => new { g.esemeny, beteg })
            .Select(o => new
            {
                o.esemeny.id_history,
                o.esemeny.fi_beteg,
                o.esemeny.fi_kezeloorvos,
                o.esemeny.fi_egyseg,
                o.esemeny.erkezesido,
                o.esemeny.tavozasido,
                o.esemeny.histlezarva,
                o.esemeny.orvosnev,
                o.esemeny.egysegnev,
                o.esemeny.vizsgNagyNev,
                o.esemeny.vizsgalat,
                o.esemeny.idvizsgala,
                o.esemeny.kat,
                o.esemeny.histtip,
                bizalmas = o.esemeny.bizalmas == 1 ? "I" : "N"
            })
            .ToListAsync();

        // The null fallback for the examination name runs in memory, after the database rows are
        // read.
        return halalItems.Select(t => new FeszEsemenyek(t.id_history, t.fi_beteg, t.fi_kezeloorvos, t.fi_egyseg,
                t.erkezesido, t.tavozasido, t.histlezarva, t.orvosnev, t.egysegnev, t.vizsgNagyNev ?? t.vizsgalat,
                t.idvizsgala, t.kat, t.histtip, t.bizalmas))
            .ToList();
    }

    /// <summary>
    /// Lists the patient's HISTORY rows where FI_SZEM_INTEZET is 1, newest ERKEZESIDO first, with
    /// ties broken by the higher ID_HISTORY. The query left-joins doctor, unit, examinations,
    /// diagnosis and the two definition lookups. One history row can therefore appear once per
    /// examination. The diagnosis name is preferred over the examination's own VIZSGALAT text. A
    /// row survives the final filter only if it has no VGSZERKEZET row, or one whose FI_SZIGORLAT
    /// is non-null and at most 18 or at least 30. It also needs no HISTSZEMELVIZSGALAT row, or one
    /// whose FI_DEP_TIPUS is not 4. For example, FI_SZIGORLAT 18 or 30 is kept, but 20 is dropped.
    /// </summary>
    public async Task<List<FeszEsemenyek>> GetFeszEsemenyekBetegAsync(int beteg)
    {
        // The two FE_DEFINICIO joins use the (table, column, value) triple as a lookup.
        // histtip is the visit type (HISTTIPUS), as SecurityService gives it. BIZALMAS gives "I" only when a definition row exists
        // for the value and that value is 1.
        var q = await Db.HISTORY
            .Where(h => h.FI_SZEM_INTEZET == 1 && h.FI_BETEG == beteg)
            .GroupJoin(Db.FORVOS, hist => hist.FI_KEZELOORVOS, orvos => orvos.ID_FORVOS, (hist, orvos) =>
                new { hist, orvos })
            .SelectMany(
                x => x.orvos.DefaultIfEmpty(),
                (y, orvos) => new { y.hist, orvos })
            .GroupJoin(Db.FJINTEZET, x => x.hist.FI_EGYSEG, intezet => intezet.ID_FJINTEZET,
                (x, intezet) => new { x.hist, x.orvos, intezet })
            .SelectMany(
                x => x.intezet.DefaultIfEmpty(),
                (y, intezet) => new { y.hist, y.orvos, intezet })
            .GroupJoin(Db.HISTVIZSGALAT, x => x.hist.ID_HISTORY, histvizs => histvizs.FI_HISTORY,
                (x, histvizs) => new { x.hist, x.orvos, x.intezet, histvizs })
            .SelectMany(
                x => x.histvizs.DefaultIfEmpty(),
                (y, histvizs) => new { y.hist, y.orvos, y.intezet, histvizs })
            .Where(x => x.histvizs == null || x.hist.ID_HISTORY != null)
            .GroupJoin(Db.FE_DIAGNOZIS, x => x.histvizs!.FI_DIAGNOZIS, dg => dg.ID_DIAGNOZIS, (x, dg) => new
            {
                x.hist,
                x.orvos,
                x.intezet,
                x.histvizs,
                dg
            })
            .SelectMany(x => x.dg.DefaultIfEmpty(), (y, dg) => new { y.hist, y.orvos, y.intezet, y.histvizs, dg })
            .GroupJoin(Db.FE_DEFINICIO, x => new { TABLE = "HISTORY", COL = "HISTLEZARVA", VALUE = x.hist.HISTLEZARVA },
                hl => new { TABLE = hl.DEFTABLE, COL = hl.DEFCOL, VALUE = hl.VALUE }, (x, hl) => new
                {
                    x.hist,
                    x.orvos,
                    x.intezet,
                    histvq = x.histvizs,
                    x.dg,
                    hl
                })
            .SelectMany(x => x.hl.DefaultIfEmpty(), (y, hl) => new { y.hist, y.orvos, y.intezet, y.histvq, y.dg, hl })
            .GroupJoin(Db.FE_DEFINICIO,
                x => new { TABLE = "HISTORY", COL = "BIZALMAS", VALUE = x.hist.BIZALMAS },
                hl => new { TABLE = hl.DEFTABLE, COL = hl.DEFCOL, VALUE = hl.VALUE },
                (x, bizalmas) => new
                {
                    x.hist,
                    x.orvos,
                    x.intezet,
                    x.histvq,
                    x.dg,
                    x.hl,
                    bizalmas
                })
            .SelectMany(x => x.bizalmas.DefaultIfEmpty(), (y, bizalmas) =>
                new
                {
                    y.hist,
                    y.orvos,
                    y.intezet,
                    HistVizsgalat = y.histvq,
                    Diagnozis = y.dg,
                    Lejart = y.hl,
                    Bizalmas = bizalmas
                })
            .GroupJoin(Db.VGSZERKEZET,
                itm => new { fi_history = itm.hist.ID_HISTORY },
                vgsz => new { fi_history = vgsz.FI_HISTORY },
                (itm, a) => new { itm, a })
            .SelectMany(x => x.a.DefaultIfEmpty(),
                (c, i) => new { c.itm, vgsz = i })
            .GroupJoin(Db.HISTSZEMELVIZSGALAT,
                itm => new { hist = itm.itm.hist.ID_HISTORY },
                hszv => new { hist = hszv.FI_HISTORY },
                (itm, a) => new { itm, a })
            .SelectMany(x => x.a.DefaultIfEmpty(),
                (c, j) => new { c.itm, hszv = j })
            // VGSZERKEZET and HISTSZEMELVIZSGALAT are keyless: a missing row is told by its NULL FI_HISTORY.
            .Where(o => ((decimal?)o.itm.vgsz!.FI_HISTORY == null || o.itm.vgsz.FI_SZIGORLAT != null && (o.itm.vgsz.FI_SZIGORLAT <= 18 || o.itm.vgsz.FI_SZIGORLAT >= 30)) 
            && ((decimal?)o.hszv!.FI_HISTORY == null || o.hszv.FI_DEP_TIPUS != 4))
            .Select(o => new
            {
                id_history = o.itm.itm.hist.ID_HISTORY,
                fi_beteg = o.itm.itm.hist.FI_BETEG,
                fi_kezeloorvos = o.itm.itm.hist.FI_KEZELOORVOS,
                fi_egyseg = o.itm.itm.hist.FI_EGYSEG,
                erkezesido = o.itm.itm.hist.ERKEZESIDO,
                tavozasido = o.itm.itm.hist.TAVOZASIDO,
                histlezarva = o.itm.itm.hist.HISTLEZARVA,
                orvosnev = o.itm.itm.orvos!.NAPTARI_NEV ?? "",
                egysegnev = o.itm.itm.intezet!.MEGNEVEZES ?? "",
                vizsgalat = o.itm.itm.Diagnozis!.MEGNEVEZES ?? o.itm.itm.HistVizsgalat!.VIZSGALAT,
                idvizsgala = (decimal?)o.itm.itm.HistVizsgalat!.ID_VIZSGALAT,
                kat = o.itm.itm.hist.FI_BIZTIPUS,
                histtip = o.itm.itm.hist.HISTTIPUS,
                bizalmas = o.itm.itm.Bizalmas != null && o.itm.itm.Bizalmas.VALUE == "1" ? "I" : "N"
            })
            .OrderByDescending(itm => itm.erkezesido)
            .ThenByDescending(itm => itm.id_history)
            .ToListAsync();
        // A history row with neither a diagnosis name nor examination text gets an empty vizsgalat
        // here. Missing doctor and unit names were already set to "" in the query.
        return q.Select(t => new FeszEsemenyek(t.id_history, t.fi_beteg, t.fi_kezeloorvos, t.fi_egyseg,
                t.erkezesido, t.tavozasido, t.histlezarva, t.orvosnev, t.egysegnev, t.vizsgalat ?? "",
                t.idvizsgala, t.kat, t.histtip, t.bizalmas))
            .ToList();
    }


    /// <summary>
    /// The worker's job roles with their assignments, as FESZService.DolgozoMunkakorView lists them
    /// (there is no table or view MunkavallaloMunkakorokViewRec: the rows are built from FE_BEOSZTAS,
    /// FE_MUNKAKOR, FE_MUNKAADO, FE_UZEM and FE_TELEPHELY).
    /// </summary>
    public async Task<List<MunkavallaloMunkakorokViewRec>> DolgozoMunkakorViewAsync(int id) =>
        await FESZService.MunkakorokQuery(Db).Where(m => m.ID_MUNKAVALLALO == id)
            .OrderByDescending(m => m.BeosztasIdoszakKezd).ThenByDescending(m => m.ID_BEOSZTAS)
            .ToListAsync();

    /// <summary>
    /// Returns one fixed, synthetic event per FE_MUNKAVALLALO_MUNKAKOR row of this worker with
    /// ENG_TIPUS "A". Its ids are zero, both times are DateTime.Now and its examination text is
    /// constant. The list is empty when the worker has no such role.
    /// </summary>
    public async Task<List<FeszEsemenyek>> GetFeszEsemenyekBfelAsync(int dolgozo) =>
        await (from mv in Db.FE_MUNKAVALLALO
               join m in Db.FE_MUNKAVALLALO_MUNKAKOR on mv.ID_MUNKAVALLALO equals m.FI_MUNKAVALLALO
               where m.ENG_TIPUS == "A" && mv.ID_MUNKAVALLALO == dolgozo
               select new FeszEsemenyek(0, dolgozo, 0, 0, DateTime.Now, DateTime.Now, "N", "", "", "Bakancsos fertőtlenítés", 0, "", "", "N"))
            .ToListAsync();

    /// <summary>
    /// Counts VMUNKAVALLALOANA rows with a non-null FI_KARTONOZO that start on datum's date, with a
    /// start time from datum's time of day up to, but not including, nextDatum's time of day.
    /// Duplicates are counted, not collapsed. An egyseg of 0 selects rows whose FI_EGYSEG is null,
    /// not all units.
    /// </summary>
    public async Task<IdClass> KartonozoCountAsync(int egyseg, DateTime datum, DateTime nextDatum)
    {
        // Only the time of day of nextDatum is used. With datum 08:00 and nextDatum 09:30, starts
        // from 08:00 to 09:29:59 count. With datum 23:00 and nextDatum 00:00 of the next day,
        // nothing can match.
        var kartonozo = (egyseg == 0)
            ? await Db.VMUNKAVALLALOANA.Where(item =>
                    item.FI_EGYSEG == null && item.MUNKAKEZD_DATUM == datum.Date &&
                    item.MUNKAKEZD_IDO >= datum.TimeOfDay &&
                    item.MUNKAKEZD_IDO < nextDatum.TimeOfDay && item.FI_KARTONOZO != null)
                .Select(item => item.FI_KARTONOZO)
                .CountAsync()
            : await Db.VMUNKAVALLALOANA.Where(item =>
                    item.FI_EGYSEG == egyseg && item.MUNKAKEZD_DATUM == datum.Date &&
                    item.MUNKAKEZD_IDO >= datum.TimeOfDay &&
                    item.MUNKAKEZD_IDO < nextDatum.TimeOfDay && item.FI_KARTONOZO != null)
                .Select(item =>
                    item.FI_KARTONOZO)
                .CountAsync();
        return new IdClass { Id = kartonozo };
    }

    /// <summary>
    /// Looks up FE_V_JELLEG by JELLEG_KOD equal to adat.Ertek and wraps its EREDMENY_KOTELEZO. When
    /// no row matches, FirstOrDefaultAsync yields the type's default.
    /// </summary>
    public async Task<GetStringRec> GetVizsgJellegEredmenyeAsync(GetStringRec adat) =>await Db.FE_V_JELLEG
            .Where(t => t.JELLEG_KOD == adat.Ertek)
            .Select(t => new GetStringRec(t.EREDMENY_KOTELEZO)).FirstOrDefaultAsync();


    /// <summary>
    /// Lists workers whose "K" role starts on datum's date inside the same half-open time window as
    /// KartonozoCountAsync. Unlike that count, an egyseg of 0 applies no unit filter at all. A
    /// worker passes only if FI_KARTOTEK is null or their first type-4 FE_ESEMENY has a null or
    /// empty SORSZAM. They must also have a null VALIDTOL, or a datum within the role's VALIDTOL to
    /// VALIDIG range.
    /// </summary>
    public async Task<List<FeszKartonozo_Esem>> GetFeszKartonozoEsemAsync(int egyseg, DateTime datum,
        DateTime nextDatum)
    {
        // In the unit branch, the inner join to FE_EGYSEG drops roles without a unit row. Both the
        // unit itself and units whose ID_IGEN_FOEGYSEG equals egyseg match.
        var kartonozok = (egyseg == 0)
            ? await (from mv in Db.FE_MUNKAVALLALO
                     join vw in Db.FE_MUNKAVALLALO_MUNKAKOR on mv.ID_MUNKAVALLALO equals vw.FI_MUNKAVALLALO
                     where (mv.FI_KARTOTEK == null || string.IsNullOrEmpty(Db.FE_ESEMENY
                         .Where(data => data.FI_ESEMENY_TIPUS == 4 && data.FI_MUNKAVALLALO == vw.ID_MUNKAVALLALO)
                         .Select(data => data.SORSZAM)
                         .FirstOrDefault())) && mv.ID_MUNKAVALLALO == vw.FI_MUNKAVALLALO &&
                           (mv.VALIDTOL == null || (mv.VALIDTOL == null || datum >= vw.VALIDTOL &&
                               datum <= vw.VALIDIG)) &&
                           vw.ENG_TIPUS == "K" && vw.MUNKAKEZDO == datum.Date &&
                           vw.MUNKAKEZDO_IDO >= datum.TimeOfDay && vw.MUNKAKEZDO_IDO < nextDatum.TimeOfDay
                     select new FeszKartonozo_Esem(vw.ID_MUNKAVALLALO, mv.HTKOD ?? "",
                         vw.MUNKAVALLALO_NEV ?? "", "", Elojegyzes.StaticFunctions.StaticFunctions.IifNull(vw.POZICIO), vw.FOLYOSSZAM))
                .ToListAsync()
            : await (from mv in Db.FE_MUNKAVALLALO
                     join vw in Db.FE_MUNKAVALLALO_MUNKAKOR on mv.ID_MUNKAVALLALO equals vw.FI_MUNKAVALLALO
                     join eg in Db.FE_EGYSEG on vw.FI_EGYSEG equals eg.ID_EGYSEG
                     where (mv.FI_KARTOTEK == null || string.IsNullOrEmpty(Db.FE_ESEMENY
                         .Where(data => data.FI_ESEMENY_TIPUS == 4 && data.FI_MUNKAVALLALO == vw.ID_MUNKAVALLALO)
                         .Select(data => data.SORSZAM)
                         .FirstOrDefault())) && mv.ID_MUNKAVALLALO == vw.FI_MUNKAVALLALO &&
                           (mv.VALIDTOL == null || (mv.VALIDTOL == null || datum >= vw.VALIDTOL &&
                               datum <= vw.VALIDIG)) &&
                           vw.ENG_TIPUS == "K" && vw.MUNKAKEZDO == datum.Date &&
                           vw.MUNKAKEZDO_IDO >= datum.TimeOfDay && vw.MUNKAKEZDO_IDO < nextDatum.TimeOfDay
                     && (vw.FI_EGYSEG == egyseg || eg.ID_IGEN_FOEGYSEG == egyseg)
                     select new FeszKartonozo_Esem(vw.ID_MUNKAVALLALO, mv.HTKOD ?? "",
                         vw.MUNKAVALLALO_NEV ?? "", "", Elojegyzes.StaticFunctions.StaticFunctions.IifNull(vw.POZICIO),
                         vw.FOLYOSSZAM)).ToListAsync();
        return kartonozok;
    }


    /// <summary>
    /// Uses the same date, time-window, role and unit rules as GetFeszKartonozoEsemAsync, but
    /// without the kartotek, event and validity conditions. It therefore returns every scheduled
    /// "K" worker in the window.
    /// </summary>
    public async Task<List<FeszKartonozo_Esem>> GetFeszKartonozoEloAsync(int egyseg, DateTime datum, DateTime nextDatum)
    {
        var kartonozok = (egyseg == 0)
            ? await (from mv in Db.FE_MUNKAVALLALO
                     join vw in Db.FE_MUNKAVALLALO_MUNKAKOR on mv.ID_MUNKAVALLALO equals vw.FI_MUNKAVALLALO
                     where vw.ENG_TIPUS == "K" && vw.MUNKAKEZDO == datum.Date &&
                           vw.MUNKAKEZDO_IDO >= datum.TimeOfDay && vw.MUNKAKEZDO_IDO < nextDatum.TimeOfDay
                     select new FeszKartonozo_Esem(vw.ID_MUNKAVALLALO, mv.HTKOD ?? "",
                         vw.MUNKAVALLALO_NEV ?? "", "", Elojegyzes.StaticFunctions.StaticFunctions.IifNull(vw.POZICIO), vw.FOLYOSSZAM))
                .ToListAsync()
            : await (from mv in Db.FE_MUNKAVALLALO
                     join vw in Db.FE_MUNKAVALLALO_MUNKAKOR on mv.ID_MUNKAVALLALO equals vw.FI_MUNKAVALLALO
                     join eg in Db.FE_EGYSEG on vw.FI_EGYSEG equals eg.ID_EGYSEG
                     where vw.ENG_TIPUS == "K" && vw.MUNKAKEZDO == datum.Date &&
                           vw.MUNKAKEZDO_IDO >= datum.TimeOfDay && vw.MUNKAKEZDO_IDO < nextDatum.TimeOfDay
                     && (vw.FI_EGYSEG == egyseg || eg.ID_IGEN_FOEGYSEG == egyseg)
                     select new FeszKartonozo_Esem(vw.ID_MUNKAVALLALO, mv.HTKOD ?? "",
                         vw.MUNKAVALLALO_NEV ?? "", "", Elojegyzes.StaticFunctions.StaticFunctions.IifNull(vw.POZICIO), vw.FOLYOSSZAM)).ToListAsync();
        return kartonozok;
    }

    /// <summary>
    /// Builds printout rows for one FE_JOGSI record. Because restrictions are left-joined, the
    /// result has one row per restriction, or a single row with null restriction columns when there
    /// are none. The list is empty when the id is unknown. ENG_TIPUS, ELVART, FOK and CSOPORT codes
    /// become fixed labels, such as "K" giving "Alkalmas korlátozásokkal". Any other code gives "".
    /// </summary>
    public async Task<List<JogsiNyomtRec>> GetJogsiNyomtat(decimal id)
    {
        // The restriction-type join keys on x, the restriction row, so it only finds a type when a
        // restriction exists.
        var items = await (from jogsi in Db.FE_JOGSI
                     where jogsi.ID_JOGSI == id
                     join korlatozasok in Db.FE_JOGSI_KORLATOZAS on jogsi.ID_JOGSI equals korlatozasok.FI_JOGSI into
                         fkorlatozasok
                     from x in fkorlatozasok.DefaultIfEmpty()
                     join tipusok in Db.FE_JOGSI_TIPUS on jogsi.FI_JTIPUS equals (decimal?)tipusok.ID_JTIPUS into
                         ftipusok
                     from y in ftipusok.DefaultIfEmpty()
                     join korlTipusok in Db.FE_KORLATOZAS_TIPUS on x.FI_KORL_TIPUS equals korlTipusok.ID_KORL_TIPUS into
                         fkorlTipusok
                     from z in fkorlTipusok.DefaultIfEmpty()
                     join kategoriak in Db.FE_JOGSI_KATEGORIA on jogsi.KATEGORIA equals kategoriak.ID_JOGSI_KATEGORIA into fkategoriak
                     from a in fkategoriak.DefaultIfEmpty()
                     select new JogsiNyomtRec(jogsi.ID_JOGSI, jogsi.FI_JTIPUS, jogsi.FI_MUNKAVALLALO,
                         jogsi.ENG_SZAMA,
                         jogsi.ENG_TIPUS == "A" ? "Alkalmas"
                         : jogsi.ENG_TIPUS == "N" ? "Nem alkalmas"
                         : jogsi.ENG_TIPUS == "K" ? "Alkalmas korlátozásokkal"
                         : "",
                         jogsi.FI_MUNKAKOR,
                         jogsi.ELVART == "I" ? "Igen"
                         : jogsi.ELVART == "N" ? "Nem"
                         : "",
                         jogsi.ERVENYESSEGE, jogsi.MEGSZERZ_DATUM,
                         jogsi.FOK == "1" ? "I. fok"
                         : jogsi.FOK == "2" ? "II. fok"
                         : "",
                         jogsi.CSOPORT == "1" ? "I. csoport"
                         : jogsi.CSOPORT == "2" ? "II. csoport"
                         : "",
                         jogsi.KATEGORIA,
                         a.MEGNEV,
                         jogsi.OSSZEG, jogsi.EV, x.ID, x.FI_KORL_TIPUS, x.FI_JOGSI, y.ID_JTIPUS, y.NEV,
                         y.ERVENYES, z.ID_KORL_TIPUS,
                         z.KAT, z.KOD, z.NEV, z.ERVENYES)).ToListAsync();
        return items;
    }

    /// <summary>
    /// Counts this patient's HISTORY rows in the given unit whose HISTLEZARVA is "N".
    /// </summary>
    public async Task<int> GetAvbHistEllen(decimal egyseg, decimal beteg) =>
        await Db.HISTORY
            .Where(h => h.FI_EGYSEG == egyseg && h.FI_BETEG == beteg && h.HISTLEZARVA == "N").Select(h => h.ID_HISTORY)
            .CountAsync();

    /// <summary>
    /// Returns "I" when the worker has an FE_VIZSGALAT whose KOVETKEZO falls between today's
    /// midnight and midnight 15 days later, inclusive. It returns "N" when there is none, or when
    /// any of the worker's KOVETKEZO values lies beyond that window.
    /// </summary>
    public async Task<string> GetLejaroAlkalmassagi(decimal dolgozo)
    {
        var ldt1 = DateTime.Now.Date;
        var ldt2 = ldt1.AddDays(15);
        var lejaro = await Db.FE_VIZSGALAT
            .Where(v => v.FI_MUNKAVALLALO == dolgozo && v.KOVETKEZO >= ldt1 && v.KOVETKEZO <= ldt2).Select(v => v.ID_VIZSGALAT).CountAsync();
        // This second query overrides the first. For example, with one KOVETKEZO 5 days ahead and
        // another 20 days ahead, the result is "N".
        if (await Db.FE_VIZSGALAT
                .Where(v => v.FI_MUNKAVALLALO == dolgozo && v.KOVETKEZO > ldt2).Select(v => v.ID_VIZSGALAT).CountAsync() > 0)
        {
            lejaro = 0;
        }
        return lejaro == 0 ? "N" : "I";
    }
}
