// Stand-in for SQL Server: puts EloDbContext and LogDbContext on a local PostgreSQL (stubs/postgres).
// The entities stay as written for SQL Server; what PostgreSQL needs besides is done here.
using System.Data.Common;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Internal;
using Npgsql;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

namespace Elojegyzes.PostgresStandIn;

public static class PostgresStandInExtensions
{
    // DateTime keeps Kind Local as the code writes it (DateTime.Now) and maps to timestamp without time zone.
    // A CommandType.StoredProcedure command (the code's stored procedures with result rows) is sent as
    // SELECT * FROM name(param := ...), so that the functions of functions.sql can answer with rows; Npgsql
    // fills its output parameters from the first row's columns of the same names.
    static PostgresStandInExtensions()
    {
        AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
        AppContext.SetSwitch("Npgsql.EnableStoredProcedureCompatMode", true);
    }

    public static DbContextOptionsBuilder UsePostgresStandIn(this DbContextOptionsBuilder b, string connectionString)
    {
        b.UseNpgsql(connectionString).UseLowerCaseNamingConvention();
        b.ReplaceService<IModelCustomizer, StandInModelCustomizer>();
        b.ReplaceService<IRelationalCommandBuilderFactory, StandInCommandBuilderFactory>();
        b.AddInterceptors(new TSqlBatchInterceptor(), new OutputParameterInterceptor());
        return b;
    }

    /// <summary>
    /// When the database has no tables: creates the tables of both contexts (creating the database
    /// too if it is missing) and the functions of functions.sql. Returns whether it created them.
    /// </summary>
    public static async Task<bool> EnsureCreatedWithFunctionsAsync(EloDbContext db, LogDbContext log)
    {
        var creator = db.GetService<IRelationalDatabaseCreator>();
        if (!await creator.ExistsAsync())
            await creator.CreateAsync();
        else if (await creator.HasTablesAsync())
            return false;
        await creator.CreateTablesAsync();
        await log.GetService<IRelationalDatabaseCreator>().CreateTablesAsync();
        using var functions = new StreamReader(typeof(PostgresStandInExtensions).Assembly.GetManifestResourceStream("functions.sql"));
        await db.Database.ExecuteSqlRawAsync(await functions.ReadToEndAsync());
        return true;
    }
}

/// <summary>
/// After the context's own OnModelCreating: table names set by ToTable are lower-cased too (the naming
/// convention leaves them); keys that SQL Server numbers itself (UseIdentityColumn, which sets SQL
/// Server's annotation only) get generated values, decimal ones from a sequence named table_seq;
/// NEWID() defaults become gen_random_uuid(); percentages (decimals named ..._SZAZ) get numeric(18,2), SQL
/// Server's decimal without a set precision, so they come back with two decimals, whose text GYSE cuts
/// ("70.00" → "70.0 %"); other decimals stay unscaled (as numeric(18,2), ids and whole numbers would read
/// "1.00"). DbLog's table is left to LogDbContext, which owns it.
/// </summary>
public class StandInModelCustomizer(ModelCustomizerDependencies dependencies) : RelationalModelCustomizer(dependencies)
{
    public override void Customize(ModelBuilder modelBuilder, DbContext context)
    {
        base.Customize(modelBuilder, context);
        foreach (var entityType in modelBuilder.Model.GetEntityTypes().ToList())
        {
            if (entityType.GetTableName() is string table)
                entityType.SetTableName(table.ToLowerInvariant());
            if (entityType.ClrType == typeof(DbLog) && context is not LogDbContext)
                entityType.SetIsTableExcludedFromMigrations(true);
            foreach (var property in entityType.GetDeclaredProperties())
            {
                if (property.GetDefaultValueSql() is string sql)
                    property.SetDefaultValueSql(Regex.Replace(sql, @"NEWID\(\)", "gen_random_uuid()", RegexOptions.IgnoreCase));
                if (property.Name.EndsWith("_SZAZ") && property.GetColumnType() == null)
                    property.SetColumnType("numeric(18,2)");
                if (property["SqlServer:ValueGenerationStrategy"]?.ToString() != "IdentityColumn")
                    continue;
                property.ValueGenerated = ValueGenerated.OnAdd;
                if ((Nullable.GetUnderlyingType(property.ClrType) ?? property.ClrType) == typeof(decimal))
                {
                    var sequence = entityType.GetTableName() + "_seq";
                    modelBuilder.HasSequence(sequence);
                    property.SetDefaultValueSql($"nextval('{sequence}')");
                }
                else
                    property.SetValueGenerationStrategy(NpgsqlValueGenerationStrategy.IdentityByDefaultColumn);
            }
        }
    }
}

/// <summary>
/// SqlParameter arguments of FromSqlRaw/ExecuteSqlRaw become NpgsqlParameters (same name without
/// '@', value and direction) as EF adds them to the command: Npgsql's command refuses them, before
/// any DbCommandInterceptor could see them. An output one keeps its SqlParameter, whose Value
/// OutputParameterInterceptor sets after ExecuteSqlRaw.
/// </summary>
public class StandInCommandBuilderFactory(RelationalCommandBuilderDependencies dependencies) : RelationalCommandBuilderFactory(dependencies)
{
    public override IRelationalCommandBuilder Create() => new StandInCommandBuilder(Dependencies);

    class StandInCommandBuilder(RelationalCommandBuilderDependencies dependencies) : RelationalCommandBuilder(dependencies)
    {
        static readonly FieldInfo RawParameter = typeof(RawRelationalParameter).GetField("_parameter", BindingFlags.NonPublic | BindingFlags.Instance);

        public override IRelationalCommand Build()
        {
            var command = base.Build();
            return command.Parameters.Any(p => p is RawRelationalParameter or CompositeRelationalParameter)
                ? new RelationalCommand(Dependencies, command.CommandText, command.LogCommandText, command.Parameters.Select(ToNpgsql).ToList())
                : command;
        }

        static IRelationalParameter ToNpgsql(IRelationalParameter p) => p switch
        {
            RawRelationalParameter => new NpgsqlRawParameter(p.InvariantName, (DbParameter)RawParameter.GetValue(p)),
            CompositeRelationalParameter c => new CompositeRelationalParameter(p.InvariantName, c.RelationalParameters.Select(ToNpgsql).ToList()),
            _ => p
        };
    }

    class NpgsqlRawParameter(string invariantName, DbParameter parameter) : RelationalParameterBase(invariantName)
    {
        // ExecuteSqlRaw adds the parameter it was given; FromSqlRaw (through its CompositeRelationalParameter)
        // the argument of each run.
        public override void AddDbParameter(DbCommand command, IReadOnlyDictionary<string, object> parameterValues)
            => AddDbParameter(command, parameter);

        public override void AddDbParameter(DbCommand command, object value) =>
            command.Parameters.Add(value is SqlParameter s ? OutputParameterInterceptor.Link(s) : value);
    }
}

/// <summary>
/// After ExecuteSqlRaw: the values Npgsql read into output parameters (from the first row the
/// command answered, e.g. the INOUT parameters of a CALL) are copied to the caller's SqlParameters.
/// </summary>
public class OutputParameterInterceptor : DbCommandInterceptor
{
    // The caller's output SqlParameter of each Npgsql parameter made for one (Npgsql fills only its own
    // NpgsqlParameter class, not a subclass).
    static readonly ConditionalWeakTable<NpgsqlParameter, SqlParameter> Sources = new();

    /// <summary>The NpgsqlParameter standing in for s (same name without '@', value and direction).</summary>
    public static NpgsqlParameter Link(SqlParameter s)
    {
        var p = new NpgsqlParameter(s.ParameterName.TrimStart('@'), s.Value ?? DBNull.Value) { Direction = s.Direction };
        if (s.Direction != System.Data.ParameterDirection.Input)
            Sources.Add(p, s);
        return p;
    }

    static void CopyBack(DbCommand command)
    {
        foreach (var p in command.Parameters.OfType<NpgsqlParameter>())
            if (Sources.TryGetValue(p, out var s))
                s.Value = p.Value;
    }

    public override int NonQueryExecuted(DbCommand command, CommandExecutedEventData eventData, int result)
    { CopyBack(command); return result; }

    public override ValueTask<int> NonQueryExecutedAsync(DbCommand command, CommandExecutedEventData eventData, int result, CancellationToken cancellationToken = default)
    { CopyBack(command); return ValueTask.FromResult(result); }
}
