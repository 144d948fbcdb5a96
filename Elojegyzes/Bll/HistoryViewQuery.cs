using Elojegyzes.Data;
using static Elojegyzes.Models.Model;

namespace Elojegyzes.Bll;

/// <summary>
/// A visit row of the history view with the booking it came from (KARTONOZO.FI_ELOJEGYZETT of
/// the visit's card row; null when the visit was not booked).
/// </summary>
public record HistoryViewElojegyzesRec() : HistoryViewRec(0, null, null, null, null, null, null, null, null, null, null,
    null, null, null, null, null, null, null, null)
{
    public decimal? ID_ELOJEGYZES { get; init; }
}

/// <summary>
/// The history view (FESZService.GetTechnologiaByID): each visit with its patient, unit,
/// operator, treating doctor, referring doctor and the unit's journal volume.
/// </summary>
public static class HistoryViewQuery
{
    /// <summary>
    /// Every visit as a composable query; the people and the unit are left-joined, so a visit
    /// whose references are empty is listed too. Naploszam stays null: the journal number is kept
    /// as text (HISTORY.NAPLO).
    /// </summary>
    public static IQueryable<HistoryViewElojegyzesRec> HistoryView(this EloDbContext db)
    {
        return from h in db.HISTORY
               from b in db.BETEG.Where(b => b.ID_BETEG == h.FI_BETEG).DefaultIfEmpty()
               from e in db.EGYSEG.Where(e => e.ID_EGYSEG == h.FI_EGYSEG).DefaultIfEmpty()
               from k in db.KEZELO.Where(k => k.ID_KEZELO == h.FI_KEZELO).DefaultIfEmpty()
               from o in db.KEZELO.Where(o => o.ID_KEZELO == h.FI_KEZELOORVOS).DefaultIfEmpty()
               from bk in db.KEZELO.Where(bk => bk.ID_KEZELO == h.FI_BEKULDO).DefaultIfEmpty()
               select new HistoryViewElojegyzesRec
               {
                   Id_history = h.ID_HISTORY,
                   Fi_beteg = h.FI_BETEG,
                   Betegnev = b.BETEGNEV,
                   Taj = b.TAJ,
                   Szuldat = (DateTime?)b.SZULDAT,
                   Fi_egyseg = h.FI_EGYSEG,
                   Egysegnev = e.EGYSEGNEV,
                   Belsokod = e.BELSOKOD,
                   fi_kezelo = h.FI_KEZELO,
                   Kezelonev = k.KEZELONEV,
                   Belepokod = k.BELEPOKOD,
                   Fi_kezeloorvos = h.FI_KEZELOORVOS,
                   Orvosnev = o.KEZELONEV,
                   Orvoskod = o.BELEPOKOD,
                   Fi_bekuldo = h.FI_BEKULDO,
                   Bekukdonev = bk.KEZELONEV,
                   Bekoldokod = bk.BELEPOKOD,
                   Naploszam = null,
                   Kotet = e.KOTET,
                   ID_ELOJEGYZES = db.KARTONOZO.Where(c => c.fi_history == h.ID_HISTORY).Select(c => c.FI_ELOJEGYZETT).FirstOrDefault()
               };
    }
}
