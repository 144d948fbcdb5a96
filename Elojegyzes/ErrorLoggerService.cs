/*
 * Writes exceptions into the ErrorLog table of the log database and returns the new row's id. It
 * also reads ErrorLog and DbLog rows back as ErrorLogRec and DbLogRec records. The list queries
 * filter by whole calendar days, return the newest rows first and stop at 500.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Microsoft.EntityFrameworkCore;

public class ErrorLoggerService
{
    private readonly LogDbContext _context;
    public ErrorLoggerService(LogDbContext context) => _context = context;

    public async Task<int> LogExceptionReturnIdAsync(Exception ex, string path)
    {
        var error = new ErrorLog
        {
            Message = ex.Message,
            StackTrace = ex.StackTrace,
            Source = ex.Source,
            Path = path,
            CreatedAt = DateTime.UtcNow
        };
        _context.ErrorLog.Add(error);
        await _context.SaveChangesAsync();
        // The id is read after SaveChangesAsync, which fills in the database-generated key.
        return error.Id; // az új ID
    }
    public async Task<List<ErrorLogRec>> GetErrorLogListAsync(DateTime? datumtol, DateTime? datumig)
    {
        var query = _context.ErrorLog.AsQueryable();
        // The lower bound drops its time part, so any time on the start day includes that whole
        // day.
        if (datumtol.HasValue)
            query = query.Where(e => e.CreatedAt >= datumtol.Value.Date);

        // The upper bound is exclusive at the midnight after the given day, so the entire end day
        // is included whatever its time.
        if (datumig.HasValue)
            query = query.Where(e => e.CreatedAt < datumig.Value.Date.AddDays(1));

        // Only the newest 500 matches are returned, even when more fall in the range.
        return await query
            .OrderByDescending(e => e.CreatedAt)
            .Take(500)
            .Select(e => new ErrorLogRec(e.Id, e.Message, e.StackTrace, e.Source, e.Path, e.CreatedAt))
            .ToListAsync();
    }

    public async Task<ErrorLogRec?> GetErrorLogByIdAsync(int id)
    {
        // Returns null rather than throwing when no row has that id.
        var t = await _context.ErrorLog.FirstOrDefaultAsync(t => t.Id == id);

        if (t is null)
            return null;

        return new ErrorLogRec(t.Id, t.Message, t.StackTrace, t.Source, t.Path, t.CreatedAt);
    }
    public async Task<List<DbLogRec>> GetDbLogListAsync(DateTime? datumtol, DateTime? datumig)
    {
        var query = _context.DbLog.AsQueryable();
        // The same whole-day bounds apply to DbLog entries as to error entries.
        if (datumtol.HasValue)
            query = query.Where(e => e.CreatedAt >= datumtol.Value.Date);

        if (datumig.HasValue)
            query = query.Where(e => e.CreatedAt < datumig.Value.Date.AddDays(1));

        return await query
            .OrderByDescending(e => e.CreatedAt)
            .Take(500)
            .Select(e => new DbLogRec(e.Id, e.CommandText, e.CreatedAt, e.UserName, e.Marker, e.Esemeny, e.LogValue, e.ResultsJson))
            .ToListAsync();
    }

    public async Task<DbLogRec?> GetDbLogByIdAsync(int id)
    {
        var t = await _context.DbLog.FirstOrDefaultAsync(t => t.Id == id);

        if (t is null)
            return null;

        return new DbLogRec(t.Id, t.CommandText, t.CreatedAt, t.UserName, t.Marker, t.Esemeny, t.LogValue, t.ResultsJson);
    }


}
