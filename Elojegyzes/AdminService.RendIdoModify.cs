/*
 * Edits and deletes rows of the RENDELESI_IDOK table, optionally repeating the same change on
 * matching rows in later weeks. ModifyAndReplicateRendIdoRows is the entry point: it first deletes
 * the requested rows and replicates that deletion, then copies FI_ELOMOD and NET edits onto
 * existing rows and replicates them. Each step returns an empty string on success or a message
 * otherwise, and the first non-empty result ends the sequence, so steps already saved stay saved.
 * All methods work through the shared db context and report save failures through LogTableInsert.
 */
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using System.Xml.Linq;

using Elojegyzes.Data.Entities;
using LinqToDB;
using Newtonsoft.Json;
namespace Elojegyzes;



public partial class AdminService
{
    /// <summary>
    /// Copies Elomod and Net onto each stored row looked up by primary key; rows with an id of 0 or
    /// with no matching record are skipped without any message, and all edits are written by one
    /// SaveChanges call.
    /// </summary>
    private string UpdateExistingRendIdoRows(
        List<RendIdoRowModifyRec> rows)
    {
        foreach (var row in rows)
        {
            if (row.Id_Rendido != 0)
            {
                var existing = db.RENDELESI_IDOK.Find(row.Id_Rendido);
                if (existing != null)
                {
                    existing.FI_ELOMOD = row.Elomod;
                    existing.NET = row.Net;
                }
            }
        }
        try
        {
            // The log key carries only the first row's id, while the serialized payload holds
            // every row in the list.
            DbLog("RENDELESI_IDOK|" + rows.FirstOrDefault()?.Id_Rendido, "SAVE", JsonConvert.SerializeObject(rows), "UpdateExistingRendIdoRows");

            db.SaveChanges();
            return "";
        }
        catch (DbUpdateException ex)
        {
            LogTableInsert("UpdateExistingRendIdoRows", "update", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            return Cc("Nem sikerült a mentés.");
        }
        catch (Exception ex)
        {
            LogTableInsert("UpdateExistingRendIdoRows", "update", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            return Cc("Nem sikerült a mentés.");
        }
    }
    /// <summary>
    /// Copies each source row's Elomod and Net onto other rows of the same unit inside a window
    /// that starts at the first source row's date and spans numberOfWeeks weeks; for example, a
    /// source date of Monday the 3rd with 2 weeks gives the range from the 3rd up to, but not
    /// including, the 17th.
    /// </summary>
    private string UpdateMatchingRendIdoRecords(
        decimal Id_Egyseg,
        List<RendIdoRowModifyRec> sourceRows,
        string[] selectedDays,
        int numberOfWeeks,
        bool everyOtherWeek)
    {
        if (sourceRows == null || sourceRows.Count == 0) return "";

        // Every source row uses this one anchor date, even if the rows fall on different days.
        var sourceDate = sourceRows[0].Kezd.Date;
        var targetDays = ParseSelectedDays(selectedDays);
        var weekIncrement = everyOtherWeek ? 2 : 1;

        var startDate = sourceDate;
        var endDate = sourceDate.AddDays(7 * numberOfWeeks);

        foreach (var sourceRow in sourceRows)
        {
            var sourceKezdTime = sourceRow.Kezd.TimeOfDay;
            // Adding 59 seconds turns a source end of 10:29:00 into 10:29:59, so only stored rows
            // ending at 10:29:59 match.
            var sourceVegeTime = sourceRow.Vege.AddSeconds(59).TimeOfDay;

            // The database filter covers the unit, the date window and the exclusion of the source
            // row itself; the weekday, week and time checks run in memory after ToList.
            var matchingRows = db.RENDELESI_IDOK
                .Where(r => r.FI_EGYSEG == Id_Egyseg &&
                    r.KEZD >= startDate &&
                    r.KEZD < endDate &&

                    r.ID_RENDIDO != sourceRow.Id_Rendido
                )
                .ToList()
                .Where(r => targetDays.Contains(r.KEZD.DayOfWeek))
                .Where(r => IsMatchingWeek(sourceDate, r.KEZD.Date, weekIncrement))
                .Where(r =>
                    r.KEZD.TimeOfDay == sourceKezdTime  &&
                    r.VEGE.TimeOfDay == sourceVegeTime  )
                .ToList();

            // A target row matched by several source rows ends up with the values of the last of
            // them.
            foreach (var targetRow in matchingRows)
            {
                targetRow.FI_ELOMOD = sourceRow.Elomod;
                targetRow.NET = sourceRow.Net;

            }
        }

        try
        {
                DbLog("RENDELESI_IDOK|" + sourceRows.FirstOrDefault()?.Id_Rendido, "SAVE", JsonConvert.SerializeObject(sourceRows), "UpdateMatchingRendIdoRecords");

            db.SaveChanges();
            return "";
        }
        catch (DbUpdateException ex)
        {
            LogTableInsert("UpdateMatchingRendIdoRecords", "update", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            return Cc("Nem sikerült a mentés.");
        }
        catch (Exception ex)
        {
            LogTableInsert("UpdateMatchingRendIdoRecords", "update", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            return Cc("Nem sikerült a mentés.");
        }
    }
    /// <summary>
    /// Counts whole weeks by integer division; for example, a source on Monday the 1st and a target
    /// on Wednesday the 10th are 9 days apart, which gives week 1, so the target passes with an
    /// increment of 1 and fails with an increment of 2.
    /// </summary>
    private bool IsMatchingWeek(DateTime sourceDate, DateTime targetDate, int weekIncrement)
    {
        var daysDiff = (int)(targetDate - sourceDate).TotalDays;
        var weeksDiff = daysDiff / 7;
        return weeksDiff % weekIncrement == 0;
    }
    /// <summary>
    /// Removes one row together with the ELOJEGYZETTEK entries that reference it, all in a single
    /// SaveChanges call; an unknown id returns the N message without touching the database.
    /// </summary>
    public string DeleteRendIdoRow(decimal Id_Rendido)
    {
        var rendIdo = db.RENDELESI_IDOK.Find(Id_Rendido);
        if (rendIdo == null)
            return N("Nem található a rekord!");

        // A hivatkozott ELOJEGYZETTEK törlése
        var hasJegyzes = db.ELOJEGYZETTEK.Any(e => e.FI_RENDIDO == Id_Rendido);
        if (hasJegyzes)
        {
            var jegyzesek = db.ELOJEGYZETTEK.Where(e => e.FI_RENDIDO == Id_Rendido).ToList();
            db.ELOJEGYZETTEK.RemoveRange(jegyzesek);
        }

        db.RENDELESI_IDOK.Remove(rendIdo);
        try
        {
            // The log entry is written before the save is attempted.
            DbLog("RENDELESI_IDOK|" + Id_Rendido, "DEL", JsonConvert.SerializeObject(rendIdo), "DeleteRendIdoRow");

            db.SaveChanges();
            return "";
        }
        catch (DbUpdateException ex)
        {
            LogTableInsert("DeleteRendIdoRow", "delete", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            return Cc("Nem sikerült a törlés.");
        }
        catch (Exception ex)
        {
            LogTableInsert("DeleteRendIdoRow", "delete", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            return Cc("Nem sikerült a törlés.");
        }
    }
    /// <summary>
    /// Rejects the request only when both Rows and DeletedRowIds are null or empty; otherwise
    /// deletion runs before modification.
    /// </summary>
    public string ModifyAndReplicateRendIdoRows(RendIdoModifyRequest request)
    {
        if ((request.Rows == null || request.Rows.Count == 0) &&
            (request.DeletedRowIds == null || request.DeletedRowIds.Count == 0))
            return N("Nincs módosítandó adat!");

        // Törlés esetén
        if (request.DeletedRowIds != null && request.DeletedRowIds.Count > 0)
        {
            var deletedRows = db.RENDELESI_IDOK_VIZSGALAT
                .Where(v => request.DeletedRowIds.Contains(v.IF_RENDIDO))
                .ToList();
            // The times of the rows are captured here because DeleteRendIdoRows removes them, and
            // DeleteMatchingRendIdoRecords needs them to find the corresponding rows in other
            // weeks.
            var modifiedRecords = db.RENDELESI_IDOK
                .Where(r => request.DeletedRowIds.Contains(r.ID_RENDIDO))
                .Select(r => new RendIdoRowModifyRec(r.ID_RENDIDO, r.KEZD, r.VEGE, r.FI_ELOMOD, r.NET, ""))
                .ToList();

            var result = DeleteRendIdoRows(request.DeletedRowIds.ToList());
            if (!string.IsNullOrEmpty(result)) return result;

            // Replikálás törlésre
            if (request.SelectedDays != null && request.SelectedDays.Length > 0 && request.NumberOfWeeks > 0)
            {
                var deleteResult = DeleteMatchingRendIdoRecords(
                    request.Id_Egyseg,
                    modifiedRecords,
                    request.SelectedDays,
                    request.NumberOfWeeks,
                    request.EveryOtherWeek);
                if (!string.IsNullOrEmpty(deleteResult)) return deleteResult;
            }
        }

        // Módosítás esetén
        if (request.Rows != null && request.Rows.Count > 0)
        {
            // Update existing rows
            var updateResult = UpdateExistingRendIdoRows(request.Rows);
            if (!string.IsNullOrEmpty(updateResult)) return updateResult;

            // Replicate changes to matching days/weeks if needed
            if (request.SelectedDays != null && request.SelectedDays.Length > 0 && request.NumberOfWeeks > 0)
            {
                var replicateResult = UpdateMatchingRendIdoRecords(
                    request.Id_Egyseg,
                    request.Rows,
                    request.SelectedDays,
                    request.NumberOfWeeks,
                    request.EveryOtherWeek);
                if (!string.IsNullOrEmpty(replicateResult)) return replicateResult;
            }
        }

        return "";
    }
    /// <summary>
    /// Deletes the given rows in two saves: first their RENDELESI_IDOK_VIZSGALAT rows, then their
    /// ELOJEGYZETTEK entries and the rows themselves. If the second save fails, the first one stays
    /// committed.
    /// </summary>
    private string DeleteRendIdoRows(List<decimal> rowIds)
    {
        try
        {
            // A null or empty list returns success without querying.
            if (rowIds == null || rowIds.Count == 0) return "";
            var idsSet = rowIds.ToHashSet();

            var vizsgalatokToRemove = db.RENDELESI_IDOK_VIZSGALAT
                .Where(v => idsSet.Contains(v.IF_RENDIDO))
                .ToList();
            if (vizsgalatokToRemove.Count > 0)
                db.RENDELESI_IDOK_VIZSGALAT.RemoveRange(vizsgalatokToRemove);
            DbLog("RENDELESI_IDOK_VIZSGALAT|", "DEL", JsonConvert.SerializeObject(vizsgalatokToRemove), "DeleteRendIdoRows-RENDELESI_IDOK_VIZSGALAT");

            // The check rows are saved away before the schedule rows and their entries are
            // removed.
            db.SaveChanges();


            var jegyzesekToRemove = db.ELOJEGYZETTEK
                .Where(e => idsSet.Contains((decimal)e.FI_RENDIDO))
                .ToList();
            if (jegyzesekToRemove.Count > 0)
                db.ELOJEGYZETTEK.RemoveRange(jegyzesekToRemove);

            var rowsToRemove = db.RENDELESI_IDOK
                .Where(r => idsSet.Contains(r.ID_RENDIDO))
                .ToList();
            db.RENDELESI_IDOK.RemoveRange(rowsToRemove);
            // As with the first log entry, the key carries no id; the ids appear only in the
            // serialized rows.
            DbLog("RENDELESI_IDOK|", "DEL", JsonConvert.SerializeObject(rowsToRemove), "DeleteRendIdoRows-RENDELESI_IDOK");

            db.SaveChanges();

            return "";
        }
        catch (DbUpdateException ex)
        {
            LogTableInsert("DeleteRendIdoRows", "delete", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            return Cc("Nem sikerült a törlés.");
        }
        catch (Exception ex)
        {
            LogTableInsert("DeleteRendIdoRows", "delete", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            return Cc("Nem sikerült a törlés.");
        }
    }
}
