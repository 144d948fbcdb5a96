namespace Elojegyzes.Data.Logging.DbLoggerObjects;

/// <summary>
/// The provider reads these once through IOptions, so later changes are not seen.
/// </summary>
public class DbLoggerOptions
{
    public string ConnectionString { get; init; }
    public string[] LogFields { get; init; }
    public string LogTable { get; init; }
    /// <summary>The ADO.NET provider of ConnectionString (the program's Database:Provider); null = SQL Server.</summary>
    public System.Data.Common.DbProviderFactory ProviderFactory { get; set; }
}
