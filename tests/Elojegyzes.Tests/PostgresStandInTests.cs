using System.Security.Cryptography;
using System.Text;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.PostgresStandIn;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes.Tests;

/// <summary>
/// A fresh database for the run: ELOJEGYZES_TEST_DB names it (the database there is dropped and made
/// anew); by default elojegyzes_test on the stand-in that stubs/postgres/start.sh starts.
/// </summary>
public class StandInDatabase : IAsyncLifetime
{
    /// <summary>
    /// The environment variable replaces the whole default connection string, not just the database
    /// name.
    /// </summary>
    public static readonly string ConnectionString = Environment.GetEnvironmentVariable("ELOJEGYZES_TEST_DB")
        ?? "Host=localhost;Port=55432;Database=elojegyzes_test;Username=elojegyzes;Password=elojegyzes";

    public bool Created { get; private set; }

    /// <summary>
    /// Each call gives a new context on the same database, and the caller owns and disposes it.
    /// </summary>
    public static EloDbContext Elo() =>
        new(new DbContextOptionsBuilder<EloDbContext>().UsePostgresStandIn(ConnectionString).Options as DbContextOptions<EloDbContext>);

    public static LogDbContext Log() =>
        new(new DbContextOptionsBuilder<LogDbContext>().UsePostgresStandIn(ConnectionString).Options as DbContextOptions<LogDbContext>);

    public async Task InitializeAsync()
    {
        using var db = Elo();
        using var log = Log();
        // Dropping first gives every run an empty database, so the next call has something to
        // create.
        await db.Database.EnsureDeletedAsync();
        // Created is true only when this call made the schema; the first test asserts it and then
        // expects a second call to answer false.
        Created = await PostgresStandInExtensions.EnsureCreatedWithFunctionsAsync(db, log);
    }

    public Task DisposeAsync() => Task.CompletedTask;
}

public class PostgresStandInTests(StandInDatabase database) : IClassFixture<StandInDatabase>
{
    static KEZELO Kezelo(string kod) => new() { BELEPOKOD = kod, KEZELONEV = "Teszt " + kod, MODDATUM = DateTime.Now };

    [Fact]
    public async Task SchemaOfBothContextsIsCreatedOnce()
    {
        using var db = StandInDatabase.Elo();
        using var log = StandInDatabase.Log();
        // Tables both models map to; entity types with no table name give null and are left out,
        // and Distinct folds any name that both contexts map.
        var expected = db.Model.GetEntityTypes().Concat(log.Model.GetEntityTypes())
            .Select(e => e.GetTableName()).Where(t => t != null).Distinct().ToList();
        // EF Core maps a scalar SqlQueryRaw result from a column named Value, hence the quoted
        // alias.
        var tables = await db.Database.SqlQueryRaw<string>(
            "SELECT table_name AS \"Value\" FROM information_schema.tables WHERE table_schema = 'public'").ToListAsync();

        Assert.True(database.Created);
        // Every mapped table must exist; extra tables are allowed.
        Assert.Empty(expected.Except(tables));
        Assert.Contains("errorlog", tables);
        Assert.False(await PostgresStandInExtensions.EnsureCreatedWithFunctionsAsync(db, log));
    }

    [Fact]
    public async Task DecimalIdentityKeysGetDistinctValues()
    {
        using (var db = StandInDatabase.Elo())
        {
            db.KEZELO.AddRange(Kezelo("k1"), Kezelo("k2"));
            await db.SaveChangesAsync();
        }
        using var read = StandInDatabase.Elo();
        var ids = await read.KEZELO.Where(k => k.BELEPOKOD == "k1" || k.BELEPOKOD == "k2").Select(k => k.ID_KEZELO).ToListAsync();

        // The count is 2 only if both keys are positive and differ: ids 5 and 6 pass, but 0 and 0
        // or 5 and 5 give 1.
        Assert.Equal(2, ids.Distinct().Count(id => id > 0));
    }

    [Fact]
    public async Task CompositeKeyRowIsSavedAndRead()
    {
        using (var db = StandInDatabase.Elo())
        {
            db._JOGPAR.Add(new _JOGPAR { IF_MODUL = "FESZ", ID_JOGPAR = "01", JOGPARNEV = "Olvasás", AKTIV = "I" });
            db._JOGPAR.Add(new _JOGPAR { IF_MODUL = "FESZ", ID_JOGPAR = "02", JOGPARNEV = "Írás", AKTIV = "I" });
            await db.SaveChangesAsync();
        }
        using var read = StandInDatabase.Elo();

        Assert.Equal("Írás", (await read._JOGPAR.FindAsync("FESZ", "02")).JOGPARNEV);
    }

    [Fact]
    public async Task IdentityUserIsSavedAndRead()
    {
        int id;
        using (var db = StandInDatabase.Elo())
        {
            var user = new Felhasznalo { UserName = "teszt.elek", NormalizedUserName = "TESZT.ELEK", Nev = "Teszt Elek" };
            db.Felhasznalo.Add(user);
            await db.SaveChangesAsync();
            id = user.Id;
        }
        using var read = StandInDatabase.Elo();

        Assert.Equal("Teszt Elek", (await read.Users.SingleAsync(u => u.NormalizedUserName == "TESZT.ELEK")).Nev);
        Assert.True(id > 0);
    }

    [Fact]
    public async Task PdfFileIdComesFromTheDatabase()
    {
        using var db = StandInDatabase.Elo();
        var pdf = new PDF { MEGNEV = "lelet", MODDATUM = DateTime.Now, szoveg = [1, 2, 3] };
        db.PDF.Add(pdf);
        await db.SaveChangesAsync();

        // ID_FILE is never set here, so a non-empty Guid after saving shows the database made the
        // value and it was read back.
        Assert.NotEqual(Guid.Empty, pdf.ID_FILE);
    }

    [Fact]
    public async Task FromSqlRawTakesSqlParameter()
    {
        using var db = StandInDatabase.Elo();
        db.KEZELO.Add(Kezelo("sqlparam"));
        await db.SaveChangesAsync();

        // A SqlClient SqlParameter, as the services pass, must be bound by its @kod name.
        var found = await db.KEZELO.FromSqlRaw("SELECT * FROM kezelo WHERE belepokod = @kod", new SqlParameter("@kod", "sqlparam")).SingleAsync();

        Assert.Equal("Teszt sqlparam", found.KEZELONEV);
    }

    [Fact]
    public async Task GdprInsertHashesAsSqlServer()
    {
        // The statement of BetegService/FESZService, with their SqlParameters.
        var key = "titok".PadRight(32, ' ');
        var id = Guid.NewGuid();
        using var db = StandInDatabase.Elo();
        await db.Database.ExecuteSqlRawAsync("INSERT INTO GDPR (BHASH, SHASH) VALUES (HASHBYTES('SHA1',@osszid ), HASHBYTES('SHA1', convert(nvarchar(36), @id_sz) + @key))",
            new SqlParameter("@key", key), new SqlParameter("@id_sz", id), new SqlParameter("@osszid", "42" + key));

        // HASHBYTES over nvarchar hashes UTF-16LE bytes, hence Encoding.Unicode, and converting a
        // uniqueidentifier to nvarchar gives upper-case text, hence ToUpperInvariant; the key is
        // padded to 32 characters on both sides.
        var bhash = SHA1.HashData(Encoding.Unicode.GetBytes("42" + key));
        var row = await db.Set<GDPR>().SingleAsync(g => g.BHASH == bhash);
        Assert.Equal(SHA1.HashData(Encoding.Unicode.GetBytes(id.ToString().ToUpperInvariant() + key)), row.SHASH);
    }

    [Fact]
    public async Task IdentCurrentAnswersTheLastKey()
    {
        using var db = StandInDatabase.Elo();
        var kezelo = Kezelo("ident");
        db.KEZELO.Add(kezelo);
        await db.SaveChangesAsync();

        // IDENT_CURRENT answers a decimal, which must equal the key this insert was just given.
        var current = await db.Database.SqlQueryRaw<decimal>("SELECT IDENT_CURRENT('KEZELO') AS \"Value\"").SingleAsync();

        Assert.Equal(kezelo.ID_KEZELO, current);
    }

    [Fact]
    public async Task GetdateAnswersLocalTime()
    {
        using var db = StandInDatabase.Elo();

        var now = await db.Database.SqlQueryRaw<DateTime>("SELECT GETDATE() AS \"Value\"").SingleAsync();

        // A minute either way lets the check pass only for local time, not for a clock offset such
        // as UTC in a zone hours away.
        Assert.InRange(now, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
    }
}
