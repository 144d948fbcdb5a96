/*
 * Writes an audit row to a separate log database for an EF Core command whenever the current HTTP
 * session holds a non-empty "LogValue" entry. Each logging path removes that key when it writes,
 * so one session value yields at most one log row, for the next intercepted command. Non-query,
 * scalar and non-SELECT reader commands log their SQL text through LogCommand. SELECT readers are
 * read in full, serialized to JSON, logged through SaveSelectResultsAsync, and replaced with an
 * in-memory reader built from the same rows.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using System.Data.Common;
using System.Text.Json;

public class DbCommandInterceptorToDb(
    IDbContextFactory<LogDbContext> logContextFactory,
    IHttpContextAccessor httpContextAccessor) : DbCommandInterceptor
{
    /// <summary>
    /// Each log write creates its own LogDbContext from this factory, so saving a log row never
    /// goes through the context whose command is being intercepted.
    /// </summary>
    private readonly IDbContextFactory<LogDbContext> _logContextFactory = logContextFactory;
    private readonly IHttpContextAccessor _httpContextAccessor = httpContextAccessor;

    // Közös metódus az SQL logoláshoz
    private void LogCommand(string commandText, string? resultsJson = null)
    {
        var logSess = _httpContextAccessor.HttpContext?.Session;            
        var logValue = logSess?.GetString("LogValue") ?? "";

        // When logValue is non-empty the session was non-null, so the plain Remove cannot hit
        // null. Removing the key first means later commands in the same session are not logged
        // until a new value is stored.
        if (!string.IsNullOrEmpty(logValue))
            logSess.Remove("LogValue");
        else
        {
            //  Nem is kellett insert update 
            return;
        }

        // The context is disposed when the method returns. SaveChanges is synchronous, even when
        // the call comes from an async hook.
        using var logContext = _logContextFactory.CreateDbContext();
        {
            var context = _httpContextAccessor.HttpContext;

            var jelzo = logSess?.GetString("jelzo") ?? "";
            // A request with no HTTP context or no authenticated name is logged as "unknown".
            var username = context?.User?.Identity?.Name ?? "unknown";
            var additionalinfo = logSess?.GetString("additionalInfo") ?? "";
            var fuggveny = logSess?.GetString("fuggveny") ?? "";
            // additionalInfo and fuggveny are one-shot like LogValue, but jelzo is left in the
            // session and is read again by later log writes.
            logSess?.Remove("additionalInfo");
            logSess?.Remove("fuggveny");
             
            string marker ="";
            // The value is split at the first '|'. For example, "A|b|c" gives marker "A" and
            // logValue "b|c". "abc" leaves marker empty and logValue unchanged.
            if (logValue.IndexOf('|') > -1)
            {
                marker = logValue.Substring(0, logValue.IndexOf('|'));
                logValue = logValue.Substring(logValue.IndexOf('|') + 1);
            }

            // Every caller here passes null, so ResultsJson becomes additionalInfo when it is set
            // and the bare logValue otherwise.
            if (additionalinfo == "")
            {
                resultsJson ??= logValue;
            }
            else
            {
                resultsJson ??= additionalinfo;
            }
         
            // A non-empty fuggveny is stored in place of the SQL text.
            if (fuggveny != "")
            { 
                commandText = fuggveny;
            }

            logContext.DbLog.Add(new DbLog
            {
                CommandText = commandText,
                CreatedAt = DateTime.UtcNow,
                UserName = username,
                Marker = marker,
                Esemeny = jelzo,
                LogValue = logValue,
                ResultsJson = resultsJson
            });
            logContext.SaveChanges();
        }
    }

    public override InterceptionResult<int> NonQueryExecuting(DbCommand command, CommandEventData eventData, InterceptionResult<int> result)
    {
        // Passes through unchanged; non-query commands are logged after execution in
        // NonQueryExecutedAsync.
        return base.NonQueryExecuting(command, eventData, result);
    }

    public override async ValueTask<int> NonQueryExecutedAsync(DbCommand command, CommandExecutedEventData eventData, int result, CancellationToken cancellationToken = default)
    {
        // A row is logged only once the statement has returned without throwing.
        LogCommand(command.CommandText);
        return await base.NonQueryExecutedAsync(command, eventData, result, cancellationToken);
    }

    public override InterceptionResult<DbDataReader> ReaderExecuting(DbCommand command, CommandEventData eventData, InterceptionResult<DbDataReader> result)
    {
        // Here the command is logged before execution, with no result data.
        LogCommand(command.CommandText);
        return base.ReaderExecuting(command, eventData, result);
    }

    // SELECT utasítások esetén logoljuk a visszatérési értékeket is
    public override async ValueTask<DbDataReader> ReaderExecutedAsync(DbCommand command, CommandExecutedEventData eventData, DbDataReader result, CancellationToken cancellationToken = default)
    {
        // This only checks the key without removing it; whichever save method runs next consumes
        // it.
        var logValue = _httpContextAccessor.HttpContext?.Session?.GetString("LogValue") ?? "";
        if (string.IsNullOrEmpty(logValue))
        {
            return await base.ReaderExecutedAsync(command, eventData, result, cancellationToken);
        }
        // Only a SELECT's rows are read and logged. An INSERT/UPDATE/DELETE batch (SaveChangesAsync)
        // keeps the provider's own reader, from which EF reads the affected rows (Npgsql's batch
        // cannot read them from a DataTableReader); it is logged as the other commands are.
        if (!command.CommandText.TrimStart().StartsWith("SELECT", StringComparison.OrdinalIgnoreCase))
        {
            // Non-SELECT batches are logged by SQL text and keep the provider's reader untouched.
            LogCommand(command.CommandText);
            return await base.ReaderExecutedAsync(command, eventData, result, cancellationToken);
        }

        // Beolvassuk az összes sort listába
        List<Dictionary<string, object?>> resultsList = [];

        try
        {
            // Each row becomes a dictionary keyed by column name, and DBNull is turned into null
            // so it serializes as JSON null.
            while (await result.ReadAsync(cancellationToken))
            {
                var row = new Dictionary<string, object?>();
                for (int i = 0; i < result.FieldCount; i++)
                {
                    var value = result.GetValue(i);
                    row[result.GetName(i)] = value == DBNull.Value ? null : value;
                }
                resultsList.Add(row);
            }

            // JSON-ként
            var resultsJson = System.Text.Json.JsonSerializer.Serialize(resultsList, new System.Text.Json.JsonSerializerOptions
            {
                WriteIndented = false
            });

            // Mentjük DbLog-ba (async módszerrel)
            await SaveSelectResultsAsync(command.CommandText, resultsJson);

            // Mivel a result stream ki lett olvasva, létrehozunk egy új DbDataReader-t a listából;
            // the original is closed, so that the connection is free for the next command.
            var copy = CreateDataReaderFromList(resultsList, result);
            // The copy holds all rows in memory, so the original reader can be closed before the
            // copy is returned.
            await result.DisposeAsync();
            return copy;
        }
        catch
        {
            // The original reader is already read (in part or whole), so it cannot be handed on:
            // the error reaches the caller, as a failed log write does in LogCommand.
            throw;
        }
    }

    // SELECT eredmények mentése DbLog-ba
    private async Task SaveSelectResultsAsync(string commandText, string jsonData)
    {
        var context = _httpContextAccessor.HttpContext;
        var logSess = context?.Session;
        var logValue = logSess?.GetString("LogValue") ?? "";
        if (string.IsNullOrEmpty(logValue))
        {
            return;
        }
        // Unlike LogCommand, this path does not read or clear additionalInfo and fuggveny, so they
        // stay for a later command.
        logSess.Remove("LogValue");

        using var logContext = _logContextFactory.CreateDbContext();
        var jelzo = logSess?.GetString("jelzo") ?? "";
        var userName = context?.User?.Identity?.Name ?? "unknown";
        string marker = "";
        if (logValue.IndexOf('|') > -1)
        {
            marker = logValue.Substring(0, logValue.IndexOf('|'));
            logValue = logValue.Substring(logValue.IndexOf('|') + 1);
        }
        // jsonData always comes from the serializer here, so the stored value is the JSON of the
        // rows.
        jsonData ??= logValue;

        logContext.DbLog.Add(new DbLog
        {
            CommandText = commandText,
            CreatedAt = DateTime.UtcNow,
            UserName = userName,
            Marker = marker,
            Esemeny = jelzo,
            LogValue = logValue,
            ResultsJson = jsonData
        });
        await logContext.SaveChangesAsync();
    }

    // Létrehoz egy új DbDataReader-t a listából
    private DbDataReader CreateDataReaderFromList(List<Dictionary<string, object?>> data, DbDataReader originalReader)
    {
        // DataTable létrehozása az eredmény adatokból
        var dataTable = new System.Data.DataTable();

        // Oszlopok hozzáadása
        for (int i = 0; i < originalReader.FieldCount; i++)
        {
            // Columns reuse the original names and field types, so the returned reader reports the
            // same schema as the provider's reader.
            dataTable.Columns.Add(originalReader.GetName(i), originalReader.GetFieldType(i));
        }

        // Sorok hozzáadása
        foreach (var row in data)
        {
            var dataRow = dataTable.NewRow();
            foreach (var item in row)
            {
                // Nulls are turned back into DBNull, which is what a DataTable expects for empty
                // cells.
                dataRow[item.Key] = item.Value ?? DBNull.Value;
            }
            dataTable.Rows.Add(dataRow);
        }

        // The returned DataTableReader walks the rows in the order they were read.
        return dataTable.CreateDataReader();
    }

    public override InterceptionResult<object> ScalarExecuting(DbCommand command, CommandEventData eventData, InterceptionResult<object> result)
    {
        // Scalar commands are logged before execution, and their result is not captured.
        LogCommand(command.CommandText, null);
        return base.ScalarExecuting(command, eventData, result);
    }
}
