// Stand-in for SQL Server: puts EloDbContext and LogDbContext on a local PostgreSQL (stubs/postgres).
// The entities stay as written for SQL Server; what PostgreSQL needs besides is done here.
using System.Data.Common;
using System.Reflection;
using System.Text.RegularExpressions;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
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
    static PostgresStandInExtensions() => AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);

    public static DbContextOptionsBuilder UsePostgresStandIn(this DbContextOptionsBuilder b, string connectionString)
    {
        b.UseNpgsql(connectionString).UseLowerCaseNamingConvention();
        b.ReplaceService<IModelCustomizer, StandInModelCustomizer>();
        b.ReplaceService<IRelationalCommandBuilderFactory, StandInCommandBuilderFactory>();
        b.AddInterceptors(new TSqlBatchInterceptor());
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
/// NEWID() defaults become gen_random_uuid(). DbLog's table is left to LogDbContext, which owns it.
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
/// any DbCommandInterceptor could see them. Values of output parameters are not copied back.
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
            command.Parameters.Add(value is SqlParameter s
                ? new NpgsqlParameter(s.ParameterName.TrimStart('@'), s.Value ?? DBNull.Value) { Direction = s.Direction }
                : value);
    }
}
