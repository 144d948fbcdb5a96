// Stand-in for SQL Server: the T-SQL statements of given SQL that PostgreSQL has no words for,
// turned into PostgreSQL before a command runs (the given SQL stays as written in the code):
//  - SET ANSI_WARNINGS | ANSI_NULLS | ANSI_PADDING | QUOTED_IDENTIFIER ON|OFF: SQL Server session
//    options; PostgreSQL always behaves as with them ON, so the statement is dropped;
//  - EXEC name (a stored procedure without arguments, e.g. EXEC dbo.SP_PUPHA_BETOLT): CALL name(),
//    which finds the PostgreSQL stand-in procedure of functions.sql (dbo is a schema there too).
using System.Data.Common;
using System.Text.RegularExpressions;
using Microsoft.EntityFrameworkCore.Diagnostics;

namespace Elojegyzes.PostgresStandIn;

public static partial class TSqlBatch
{
    [GeneratedRegex(@"(?<=^|;|\n)\s*SET\s+(ANSI_WARNINGS|ANSI_NULLS|ANSI_PADDING|QUOTED_IDENTIFIER)\s+(ON|OFF)\s*(;|$)", RegexOptions.IgnoreCase | RegexOptions.Multiline)]
    private static partial Regex SessionOption();

    [GeneratedRegex(@"(?<=^|;|\n)(\s*)EXEC(UTE)?\s+((\[?\w+\]?\.)?\[?\w+\]?)\s*(;|$)", RegexOptions.IgnoreCase | RegexOptions.Multiline)]
    private static partial Regex ExecWithoutArguments();

    public static string Translate(string sql)
    {
        if (sql == null || (sql.IndexOf("EXEC", StringComparison.OrdinalIgnoreCase) < 0 && sql.IndexOf("SET ", StringComparison.OrdinalIgnoreCase) < 0))
            return sql;
        sql = SessionOption().Replace(sql, "");
        return ExecWithoutArguments().Replace(sql, m => $"{m.Groups[1].Value}CALL {m.Groups[3].Value.Replace("[", "").Replace("]", "")}();");
    }
}

/// <summary>Runs TSqlBatch.Translate on every command of the context before it is executed.</summary>
public class TSqlBatchInterceptor : DbCommandInterceptor
{
    static void Translate(DbCommand command) => command.CommandText = TSqlBatch.Translate(command.CommandText);

    public override InterceptionResult<int> NonQueryExecuting(DbCommand command, CommandEventData eventData, InterceptionResult<int> result)
    { Translate(command); return result; }

    public override ValueTask<InterceptionResult<int>> NonQueryExecutingAsync(DbCommand command, CommandEventData eventData, InterceptionResult<int> result, CancellationToken cancellationToken = default)
    { Translate(command); return ValueTask.FromResult(result); }

    public override InterceptionResult<DbDataReader> ReaderExecuting(DbCommand command, CommandEventData eventData, InterceptionResult<DbDataReader> result)
    { Translate(command); return result; }

    public override ValueTask<InterceptionResult<DbDataReader>> ReaderExecutingAsync(DbCommand command, CommandEventData eventData, InterceptionResult<DbDataReader> result, CancellationToken cancellationToken = default)
    { Translate(command); return ValueTask.FromResult(result); }

    public override InterceptionResult<object> ScalarExecuting(DbCommand command, CommandEventData eventData, InterceptionResult<object> result)
    { Translate(command); return result; }

    public override ValueTask<InterceptionResult<object>> ScalarExecutingAsync(DbCommand command, CommandEventData eventData, InterceptionResult<object> result, CancellationToken cancellationToken = default)
    { Translate(command); return ValueTask.FromResult(result); }
}
