using LinqToDB;
using LinqToDB.Data;

namespace Elojegyzes.Data;

/// <summary>
/// linq2db connection of the pages that query tables straight (FESZ/Dolgozo/Munkavallalo), on the
/// program's database: Program.cs gives it the provider (of Database:Provider) and connection string
/// that EloDbContext gets. The mappings (FeszDolgozo, FeszDolgozoMisc) name tables and columns in
/// lower case, as PostgreSQL folds them and as SQL Server's case-insensitive collation finds them.
/// </summary>
public class AppDataConnection(DataOptions options) : DataConnection(options);
