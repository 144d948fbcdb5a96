/*
 * Applies numbered T-SQL script files from a folder to a SQL Server database and records each run
 * in a SqlMigrations table. RunPendingMigrationsAsync creates that table if needed, then reads the
 * names already marked OK. It runs every other .sql file in sorted path order, each in its own
 * transaction, with the script split into batches on GO lines. Each attempt, successful or failed,
 * is then upserted into the table. The first failure stops the loop and reaches the caller.
 * RerunMigrationAsync deletes one record and starts the same pass again.
 */
using Elojegyzes.Data;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace Elojegyzes.Bll
{
    /// <summary>
    /// Only the table creation goes through the EF context; reads, script runs and result writes
    /// each open a fresh SqlConnection from the stored connection string.
    /// </summary>
    public class DatabaseMigrationService
    {
        private readonly EloDbContext _db;
        private readonly ILogger<DatabaseMigrationService> _logger;
        /// <summary>
        /// A relative folder such as the default "SqlMigrations" is resolved against the process's
        /// current directory.
        /// </summary>
        private readonly string _scriptsFolder;
        private readonly string _connectionString;

        public DatabaseMigrationService(EloDbContext db, ILogger<DatabaseMigrationService> logger, string connectionString, string scriptsFolder = "SqlMigrations")
        {
            _db = db;
            _logger = logger;
            _connectionString = connectionString;
            _scriptsFolder = scriptsFolder;
        }

        public async Task RunPendingMigrationsAsync()
        {
            try
            {
                _logger.LogInformation("Starting database migration check...");

                // The table must exist before the applied-scripts query, which would otherwise
                // fail on a fresh database.
                await EnsureMigrationsTableExistsAsync();

                if (!Directory.Exists(_scriptsFolder))
                {
                    Directory.CreateDirectory(_scriptsFolder);
                    _logger.LogInformation("Created migrations folder: " + _scriptsFolder);
                    // A newly created folder has no scripts, so the pass ends here.
                    return;
                }

                var appliedScripts = await GetAppliedScriptsAsync();

                // Get all SQL files in deterministic order (e.g. 001_Init.sql, 002_Data.sql)
                var sqlFiles = Directory.GetFiles(_scriptsFolder, "*.sql")
                    .OrderBy(f => f)
                    .ToList();

                if (sqlFiles.Count == 0)
                {
                    _logger.LogInformation("No migration scripts found.");
                    return;
                }

                int pendingScripts = 0;

                // A script is skipped only when its exact file name, case included, has an OK row.
                // A script whose last run failed is tried again. If one throws, the files sorted
                // after it are not attempted.
                foreach (var file in sqlFiles)
                {
                    string fileName = Path.GetFileName(file);

                    if (appliedScripts.Contains(fileName))
                    {
                        _logger.LogDebug("Script already applied on this database: " + fileName);
                        continue;
                    }

                    // Script not applied yet OR needs re-execution
                    pendingScripts++;
                    await ExecuteMigrationScriptAsync(file, fileName);
                }

                if (pendingScripts == 0)
                {
                    _logger.LogInformation("All migrations are up to date.");
                }
                else
                {
                    _logger.LogInformation($"Database migration completed. Applied {pendingScripts} new migration(s).");
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error during database migration");
                throw;
            }
        }

        /// <summary>
        /// The check matches the table name in any schema. ScriptName is UNIQUE, which gives the
        /// one-row-per-script rule that SaveMigrationResultAsync relies on.
        /// </summary>
        private async Task EnsureMigrationsTableExistsAsync()
        {
            string createTableSql = @"
                IF NOT EXISTS (
                    SELECT * FROM INFORMATION_SCHEMA.TABLES 
                    WHERE TABLE_NAME = 'SqlMigrations'
                )
                BEGIN
                    CREATE TABLE SqlMigrations (
                        Id INT PRIMARY KEY IDENTITY(1,1),
                        ScriptName NVARCHAR(255) NOT NULL UNIQUE,
                        AppliedOn DATETIME NOT NULL DEFAULT GETDATE(),
                        ScriptError NVARCHAR(MAX) NULL,
                        Script NVARCHAR(MAX) NULL,
                        ExecutionTimeMs INT NULL,
                        MachineName NVARCHAR(255) NULL,
                        UserName NVARCHAR(255) NULL
                    )
                END";

            await _db.Database.ExecuteSqlRawAsync(createTableSql);
            _logger.LogDebug("Ensured SqlMigrations table exists.");
        }

        /// <summary>
        /// Rows whose ScriptError holds a failure message are left out, so those scripts count as
        /// pending again on the next pass.
        /// </summary>
        private async Task<HashSet<string>> GetAppliedScriptsAsync()
        {
            var appliedScripts = new HashSet<string>();

            await using var connection = new SqlConnection(_connectionString);
            await connection.OpenAsync();

            await using var command = connection.CreateCommand();
            command.CommandText = "SELECT ScriptName FROM SqlMigrations WHERE ScriptError = 'OK'";

            await using var reader = await command.ExecuteReaderAsync();
            while (await reader.ReadAsync())
            {
                appliedScripts.Add(reader.GetString(0));
            }

            _logger.LogInformation($"Found {appliedScripts.Count} applied migration(s) in this database.");
            return appliedScripts;
        }

        /// <summary>
        /// Reading, splitting and running all happen inside the outer try, so a missing or
        /// unreadable file is logged, recorded and rethrown like a SQL error. In that case the
        /// stored script text stays empty.
        /// </summary>
        private async Task ExecuteMigrationScriptAsync(string scriptFile, string scriptName)
        {
            var startTime = DateTime.Now;
            // Null only until an outcome is known. Success sets "OK" and every caught exception
            // sets a message, so the saved row tells the two apart.
            string? error = null;
            string scriptContent = "";

            try
            {
                _logger.LogInformation("Executing migration: " + scriptName);

                // Read script content
                scriptContent = await File.ReadAllTextAsync(scriptFile, Encoding.UTF8);

                // Split by GO statements (works even for scripts with only one batch)
                string[] batches = SplitSqlBatches(scriptContent);

                // Execute in a transaction
                using (var connection = new SqlConnection(_connectionString))
                {
                    await connection.OpenAsync();

                    // All batches of one script share this transaction. For example, if a script
                    // has three batches and the second throws, the first batch's changes are
                    // rolled back as well and the third never runs.
                    using (var transaction = connection.BeginTransaction())
                    {
                        try
                        {
                            foreach (var batch in batches)
                            {
                                if (string.IsNullOrWhiteSpace(batch)) continue;

                                using (var command = connection.CreateCommand())
                                {
                                    command.Transaction = transaction;
                                    command.CommandText = batch;
                                    command.CommandTimeout = 300; // 5 minutes
                                    await command.ExecuteNonQueryAsync();
                                }
                            }

                            transaction.Commit();
                            // Set only after Commit returns, so a failed commit is recorded as an
                            // error, not as OK.
                            error = "OK";
                            _logger.LogInformation("✅ Successfully executed migration: " + scriptName);
                        }
                        catch (Exception)
                        {
                            transaction.Rollback();
                            throw;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is recorded and rethrown, so the later scripts, which may rest on
                // this one, do not run, and the caller sees the failure.
                error = ex.GetType().Name + ": " + ex.Message;
                // Only the first inner exception's message is added. For example, "SqlException:
                // Invalid object name 'X'." gains " | Inner: ..." when an inner exception exists.
                if (ex.InnerException != null)
                    error += " | Inner: " + ex.InnerException.Message;

                _logger.LogError(ex, "❌ Error executing migration " + scriptName);
                throw;
            }
            finally
            {
                // The finally block runs after both success and failure, so every attempt is timed
                // and saved. The duration includes file reading and connection setup.
                var executionTimeMs = (int)(DateTime.Now - startTime).TotalMilliseconds;
                await SaveMigrationResultAsync(scriptName, scriptContent, error, executionTimeMs);
            }
        }

        /// <summary>
        /// Inserts the first row for a script name and updates it on later attempts. The UPDATE
        /// branch leaves the Script column untouched, so the stored text is the content from the
        /// first recorded attempt.
        /// </summary>
        private async Task SaveMigrationResultAsync(string scriptName, string script, string? error, int executionTimeMs)
        {
            try
            {
                using (var connection = new SqlConnection(_connectionString))
                {
                    await connection.OpenAsync();

                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = @"
                    IF NOT EXISTS (SELECT 1 FROM SqlMigrations WHERE ScriptName = @name)
                    BEGIN
                        INSERT INTO SqlMigrations (ScriptName, AppliedOn, ScriptError, Script, ExecutionTimeMs, MachineName, UserName) 
                        VALUES (@name, @appliedOn, @error, @script, @executionTime, @machineName, @userName)
                    END
                    ELSE
                    BEGIN
                        UPDATE SqlMigrations 
                        SET ScriptError = @error, 
                            ExecutionTimeMs = @executionTime,
                            AppliedOn = @appliedOn,
                            MachineName = @machineName,
                            UserName = @userName
                        WHERE ScriptName = @name
                    END";

                        command.Parameters.Add(new SqlParameter("@name", scriptName));
                        command.Parameters.Add(new SqlParameter("@appliedOn", DateTime.Now));
                        // A null error is written as SQL NULL, because an SqlParameter with a
                        // plain null value is not sent as a database null.
                        command.Parameters.Add(new SqlParameter("@error", (object?)error ?? DBNull.Value));
                        command.Parameters.Add(new SqlParameter("@script", script));
                        command.Parameters.Add(new SqlParameter("@executionTime", executionTimeMs));
                        command.Parameters.Add(new SqlParameter("@machineName", Environment.MachineName));
                        command.Parameters.Add(new SqlParameter("@userName", Environment.UserName));

                        await command.ExecuteNonQueryAsync();
                        _logger.LogDebug("Saved migration result for " + scriptName + ": " + error);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed here. Because this method runs from a
                // finally block, a throw would replace the migration's own exception.
                _logger.LogError(ex, "Error saving migration result for " + scriptName);
            }
        }

        /// <summary>
        /// Splits a T-SQL script on GO lines (GO, go or Go, with either line ending).
        /// This handles scripts that have only one GO (or none) correctly.
        /// </summary>
        private static string[] SplitSqlBatches(string sql)
        {
            // A GO splits when it is alone on its line, apart from surrounding spaces or tabs,
            // including on the first or last line of the file. A GO with other text beside it
            // stays inside the batch text. Empty parts are dropped, and whitespace-only
            // parts are skipped when the batches run.
            var parts = Regex.Split(sql, @"^[ \t]*(?:GO|go|Go)[ \t]*\r?$", RegexOptions.Multiline)
                .Where(p => p.Length > 0)
                .ToArray();
            // For example, "A\nGO\nB" splits into "A\n" and "\nB". The line breaks stay in the
            // neighbouring parts, and a leading GO line produces an empty first part that the
            // filter removes.
            return parts;
        }

        /// <summary>
        /// Force re-run a specific migration by clearing its record first
        /// </summary>
        public async Task RerunMigrationAsync(string scriptName)
        {
            // Only the named record is cleared. Any other script without an OK row, such as one
            // that failed earlier, also runs in the pass that follows.
            _logger.LogWarning("Manual re-run requested for migration: " + scriptName);

            await using (var connection = new SqlConnection(_connectionString))
            {
                await connection.OpenAsync();

                await using (var command = connection.CreateCommand())
                {
                    command.CommandText = "DELETE FROM SqlMigrations WHERE ScriptName = @name";
                    command.Parameters.Add(new SqlParameter("@name", scriptName));
                    // If no row has this name, nothing is deleted and the pass still runs.
                    await command.ExecuteNonQueryAsync();

                    _logger.LogInformation("Removed previous migration record for " + scriptName);

                    // Re-run all pending migrations
                    await RunPendingMigrationsAsync();
                }
            }
        }
    }
}
