/*
 * Hands out database loggers under the alias "Database", reading the options once at construction.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Elojegyzes.Data.Logging.DbLoggerObjects;

[ProviderAlias("Database")]
public class DbLoggerProvider : ILoggerProvider
{
    public readonly DbLoggerOptions Options;

    public DbLoggerProvider(IOptions<DbLoggerOptions> _options)
    {
        Options = _options.Value;
    }
    public ILogger CreateLogger(string categoryName)
    {
        // Each call builds a new logger around this provider; categoryName is not passed on.
        return new Elojegyzes.Data.Logging.DbLoggerObjects.DbLogger(this);
    }
    public void Dispose() { }
}
