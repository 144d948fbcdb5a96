/*
 * Registers the database logger: a singleton DbLoggerProvider plus DbLoggerOptions filled by the
 * caller's configure delegate.
 */
using Microsoft.Extensions.Logging;
using System;
using Elojegyzes.Data.Logging.DbLoggerObjects;
using Microsoft.Extensions.DependencyInjection;

namespace Elojegyzes.Data.Logging.DbLoggerObjects
{
    public static class DbLoggerExtensions
    {
        public static ILoggingBuilder AddDbLogger(this ILoggingBuilder builder, Action<DbLoggerOptions> configure)
        {
            builder.Services.AddSingleton<ILoggerProvider, DbLoggerProvider>();
            // The provider reads these options through IOptions once, when it is constructed.
            builder.Services.Configure(configure);
            return builder;
        }
    }
}
