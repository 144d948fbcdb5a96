/*
 * Each Log call opens its own connection, runs one parameterized INSERT synchronously and disposes
 * both the command and the connection, so nothing is buffered or batched between entries.
 */
using System.Data.Common;
using System.Text.Json;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Logging;

namespace Elojegyzes.Data.Logging.DbLoggerObjects;

/// <summary>
/// Writes each log entry as one row of the provider's LogTable: the LogFields columns are filled
/// from the entry (LogLevel, Message, Exception, EventId, Created, Values), the rest stay null.
/// The connection comes from the options' ProviderFactory (SQL Server when none is given).
/// </summary>
public class DbLogger : ILogger
{
    private readonly DbLoggerProvider _provider;

    public DbLogger(DbLoggerProvider provider)
    {
        _provider = provider;
    }

    public IDisposable BeginScope<TState>(TState state) where TState : notnull => null;

    public bool IsEnabled(LogLevel logLevel) => logLevel != LogLevel.None;

    public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
    {
        // Entries are dropped silently while no connection string is configured, and LogLevel.None
        // is never written.
        if (!IsEnabled(logLevel) || string.IsNullOrEmpty(_provider.Options.ConnectionString))
            return;
        // Keys match case-insensitively, so a LogFields entry such as message still finds Message.
        // Values holds the state's text as a JSON string, so hello is stored as "hello" with the
        // quotes.
        var values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
        {
            ["LogLevel"] = logLevel.ToString(),
            ["Message"] = formatter(state, exception),
            ["Exception"] = exception?.ToString(),
            ["EventId"] = eventId.Id,
            ["Created"] = DateTime.Now,
            ["Values"] = JsonSerializer.Serialize(state?.ToString())
        };
        // Without LogFields, all six keys become the columns.
        string[] fields = _provider.Options.LogFields ?? values.Keys.ToArray();
        DbProviderFactory factory = _provider.Options.ProviderFactory ?? SqlClientFactory.Instance;
        using DbConnection connection = factory.CreateConnection();
        connection.ConnectionString = _provider.Options.ConnectionString;
        connection.Open();
        using DbCommand command = connection.CreateCommand();
        // Table and column names go into the SQL text as configured, so each LogFields name must
        // be a column of LogTable. Only the values are passed as parameters.
        command.CommandText = $"INSERT INTO {_provider.Options.LogTable} ({string.Join(", ", fields)}) VALUES ({string.Join(", ", fields.Select(f => "@" + f))})";
        foreach (string field in fields)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = "@" + field;
            // A field outside the six keys, or a null value such as Exception when none was
            // passed, is written as DBNull.
            parameter.Value = values.TryGetValue(field, out object value) && value != null ? value : DBNull.Value;
            command.Parameters.Add(parameter);
        }
        command.ExecuteNonQuery();
    }
}
