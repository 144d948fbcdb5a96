using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using LinqToDB.EntityFrameworkCore;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Extensions;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Linq;
using System.Reflection.Metadata;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Threading.Tasks;
using static Elojegyzes.Models.UserModel;
using static Microsoft.EntityFrameworkCore.DbLoggerCategory.Database;

namespace Elojegyzes
{
    /// <summary>
    /// Class UserService.
    /// </summary>
    public partial class UserService
    {
        /// <summary>
        /// Fetch from the source DB and write every PUPHAX table to the target DB; a duplicate key stops the copy without error
        /// </summary>
        /// <returns>System.Int32.</returns>
        public async Task<int> CopyPuphaxTermekAsync()
        {
            int inserted = 0;
            // Each table is saved and committed in its own transaction. If one table fails, the
            // tables before it stay copied in the target and only the failing table is rolled
            // back. A second run starts again from the first table.
            try
            {
                // kapcsolati szoveg
                // preBOTT
                string cs1 = "Server=mssql-test.db.example,50443;Database=HOSPYT01;Application Name=webFESZ;Trusted_Connection=True;Encrypt=False";
                // Trusted_Connection logs in with the Windows identity of the running process.
                // That identity needs read rights on the source, and INSERT plus ALTER on the
                // target tables for IDENTITY_INSERT.
                var opt1 = new DbContextOptionsBuilder<EloDbContext>().UseSqlServer(cs1).Options;

                // db1 tracks every row it reads, so source rows stay in memory until the method
                // ends. The reads run outside any transaction.
                using var db1 = new EloDbContext(opt1);

                // kapcsolati szoveg                
                // PROD
                string cs2 = "Server=mssql-prod.db.example,50443;Database=HOSPYP01;Application Name=webFESZ;Trusted_Connection=True;Encrypt=False";
                // Both connections use the same Application Name, so the server reports their
                // sessions under one name.
                var opt2 = new DbContextOptionsBuilder<EloDbContext>().UseSqlServer(cs2).Options;

                // Every block uses the same db2. After each save its change tracker keeps the
                // added rows as Unchanged, so a later SaveChanges does not insert them again, but
                // memory grows with every table copied.
                using var db2 = new EloDbContext(opt2);

                // termék
                using (var tx2 = await db2.Database.BeginTransactionAsync())
                {
                    // 1) Beolvasás memóriába
                    var rows = await db1.PUPHAX_TERMEK.ToListAsync();
                    // 2) Felvitel eredmeny DB-be
                    foreach (var row in rows)
                    {
                        // Each row is marked Added in db2, so SaveChanges issues an INSERT for
                        // every row. Nothing is compared with rows the target already holds.
                        db2.PUPHAX_TERMEK.Add(row);
                    }

                    // 3) Mentés
                    inserted += await db2.SaveChangesAsync();
                    // Commit - exception would have been thrown if something is wrong
                    await tx2.CommitAsync();
                }

                // atckonyv
                using (var tx = await db2.Database.BeginTransactionAsync())
                {
                    // The whole source table is loaded before anything is written. An empty source
                    // table still runs ON, OFF and a commit with no inserts.
                    var rows = await db1.PUPHAX_ATCKONYV.ToListAsync();

                    // átmeneti engedély
                    db2.Database.ExecuteSqlRaw(
                        "SET IDENTITY_INSERT dbo.PUPHAX_ATCKONYV ON");
                    // IDENTITY_INSERT is a session setting. It applies to the INSERTs below only
                    // because the open transaction keeps db2 on one connection from ON through
                    // OFF.
                    foreach (var row in rows)
                    {
                        // SQL Server rejects explicit values for an identity column unless
                        // IDENTITY_INSERT is ON for that table, so the source IDs could not be
                        // kept without it.
                        db2.PUPHAX_ATCKONYV.Add(row);              // ID-val együtt kerül fel
                    }
                    inserted += await db2.SaveChangesAsync();

                    // Only one table per session can have IDENTITY_INSERT ON at a time. It must be
                    // switched OFF here before the next identity table turns it ON on the same
                    // connection. A rollback does not undo this setting.
                    db2.Database.ExecuteSqlRaw(
                        "SET IDENTITY_INSERT dbo.PUPHAX_ATCKONYV OFF");

                    // Commit comes after OFF. If SaveChanges throws, the OFF statement is skipped
                    // and disposing the transaction rolls back its inserts.
                    await tx.CommitAsync();
                }

                // bnohozzar
                using (var tx2 = await db2.Database.BeginTransactionAsync())
                {
                    // 1) Beolvasás memóriába
                    var rows = await db1.PUPHAX_BNOHOZZAR.ToListAsync();
                    // 2) Felvitel eredmeny DB-be
                    foreach (var row in rows)
                    {
                        db2.PUPHAX_BNOHOZZAR.Add(row);
                    }

                    // 3) Mentés
                    inserted += await db2.SaveChangesAsync();
                    // Commit - exception would have been thrown if something is wrong
                    await tx2.CommitAsync();
                }

                // bnokodok
                using (var tx2 = await db2.Database.BeginTransactionAsync())
                {
                    // 1) Beolvasás memóriába
                    var rows = await db1.PUPHAX_BNOKODOK.ToListAsync();
                    // 2) Felvitel eredmeny DB-be
                    foreach (var row in rows)
                    {
                        db2.PUPHAX_BNOKODOK.Add(row);
                    }

                    // 3) Mentés
                    inserted += await db2.SaveChangesAsync();
                    // Commit - exception would have been thrown if something is wrong
                    await tx2.CommitAsync();
                }

                // brand
                using (var tx2 = await db2.Database.BeginTransactionAsync())
                {
                    // 1) Beolvasás memóriába
                    var rows = await db1.PUPHAX_BRAND.ToListAsync();
                    // 2) Felvitel eredmeny DB-be
                    foreach (var row in rows)
                    {
                        db2.PUPHAX_BRAND.Add(row);
                    }

                    // 3) Mentés
                    inserted += await db2.SaveChangesAsync();
                    // Commit - exception would have been thrown if something is wrong
                    await tx2.CommitAsync();
                }

                // cegek
                using (var tx2 = await db2.Database.BeginTransactionAsync())
                {
                    // 1) Beolvasás memóriába
                    var rows = await db1.PUPHAX_CEGEK.ToListAsync();
                    // 2) Felvitel eredmeny DB-be
                    foreach (var row in rows)
                    {
                        db2.PUPHAX_CEGEK.Add(row);
                    }

                    // 3) Mentés
                    inserted += await db2.SaveChangesAsync();
                    // Commit - exception would have been thrown if something is wrong
                    await tx2.CommitAsync();
                }

                // euhozzar
                using (var tx2 = await db2.Database.BeginTransactionAsync())
                {
                    // 1) Beolvasás memóriába
                    var rows = await db1.PUPHAX_EUHOZZAR.ToListAsync();
                    // 2) Felvitel eredmeny DB-be
                    foreach (var row in rows)
                    {
                        db2.PUPHAX_EUHOZZAR.Add(row);
                    }

                    // 3) Mentés
                    inserted += await db2.SaveChangesAsync();
                    // Commit - exception would have been thrown if something is wrong
                    await tx2.CommitAsync();
                }

                // euindikaciok
                using (var tx2 = await db2.Database.BeginTransactionAsync())
                {
                    // 1) Beolvasás memóriába
                    var rows = await db1.PUPHAX_EUINDIKACIOK.ToListAsync();
                    // 2) Felvitel eredmeny DB-be
                    foreach (var row in rows)
                    {
                        db2.PUPHAX_EUINDIKACIOK.Add(row);
                    }

                    // 3) Mentés
                    inserted += await db2.SaveChangesAsync();
                    // Commit - exception would have been thrown if something is wrong
                    await tx2.CommitAsync();
                }

                // eujoghozzar
                using (var tx = await db2.Database.BeginTransactionAsync())
                {
                    var rows = await db1.PUPHAX_EUJOGHOZZAR.ToListAsync();

                    // átmeneti engedély
                    db2.Database.ExecuteSqlRaw(
                        "SET IDENTITY_INSERT dbo.PUPHAX_EUJOGHOZZAR ON");
                    foreach (var row in rows)
                    {
                        // The IDs are sent as they stand, so they must not already exist in the
                        // target table.
                        db2.PUPHAX_EUJOGHOZZAR.Add(row);              // ID-val együtt kerül fel
                    }
                    inserted += await db2.SaveChangesAsync();

                    db2.Database.ExecuteSqlRaw(
                        "SET IDENTITY_INSERT dbo.PUPHAX_EUJOGHOZZAR OFF");

                    await tx.CommitAsync();
                }

                // eupontok
                using (var tx2 = await db2.Database.BeginTransactionAsync())
                {
                    // 1) Beolvasás memóriába
                    var rows = await db1.PUPHAX_EUPONTOK.ToListAsync();
                    // 2) Felvitel eredmeny DB-be
                    foreach (var row in rows)
                    {
                        db2.PUPHAX_EUPONTOK.Add(row);
                    }

                    // 3) Mentés
                    inserted += await db2.SaveChangesAsync();
                    // Commit - exception would have been thrown if something is wrong
                    await tx2.CommitAsync();
                }

                // isokonyv
                using (var tx = await db2.Database.BeginTransactionAsync())
                {
                    var rows = await db1.PUPHAX_ISOKONYV.ToListAsync();

                    // átmeneti engedély
                    db2.Database.ExecuteSqlRaw(
                        "SET IDENTITY_INSERT dbo.PUPHAX_ISOKONYV ON");
                    foreach (var row in rows)
                    {
                        db2.PUPHAX_ISOKONYV.Add(row);              // ID-val együtt kerül fel
                    }
                    inserted += await db2.SaveChangesAsync();

                    db2.Database.ExecuteSqlRaw(
                        "SET IDENTITY_INSERT dbo.PUPHAX_ISOKONYV OFF");

                    await tx.CommitAsync();
                }

                // kategtam
                using (var tx2 = await db2.Database.BeginTransactionAsync())
                {
                    // 1) Beolvasás memóriába
                    var rows = await db1.PUPHAX_KATEGTAM.ToListAsync();
                    // 2) Felvitel eredmeny DB-be
                    foreach (var row in rows)
                    {
                        db2.PUPHAX_KATEGTAM.Add(row);
                    }

                    // 3) Mentés
                    inserted += await db2.SaveChangesAsync();
                    // Commit - exception would have been thrown if something is wrong
                    await tx2.CommitAsync();
                }

                // kihirdeteses
                using (var tx2 = await db2.Database.BeginTransactionAsync())
                {
                    // 1) Beolvasás memóriába
                    var rows = await db1.PUPHAX_KIHIRDETES.ToListAsync();
                    // 2) Felvitel eredmeny DB-be
                    foreach (var row in rows)
                    {
                        db2.PUPHAX_KIHIRDETES.Add(row);
                    }

                    // 3) Mentés
                    inserted += await db2.SaveChangesAsync();
                    // Commit - exception would have been thrown if something is wrong
                    await tx2.CommitAsync();
                }

                // kiintor
                using (var tx2 = await db2.Database.BeginTransactionAsync())
                {
                    // 1) Beolvasás memóriába
                    var rows = await db1.PUPHAX_KIINTOR.ToListAsync();
                    // 2) Felvitel eredmeny DB-be
                    foreach (var row in rows)
                    {
                        db2.PUPHAX_KIINTOR.Add(row);
                    }

                    // 3) Mentés
                    inserted += await db2.SaveChangesAsync();
                    // Commit - exception would have been thrown if something is wrong
                    await tx2.CommitAsync();
                }

                // kodszotar
                using (var tx2 = await db2.Database.BeginTransactionAsync())
                {
                    // 1) Beolvasás memóriába
                    var rows = await db1.PUPHAX_KODSZOTAR.ToListAsync();
                    // 2) Felvitel eredmeny DB-be
                    foreach (var row in rows)
                    {
                        db2.PUPHAX_KODSZOTAR.Add(row);
                    }

                    // 3) Mentés
                    inserted += await db2.SaveChangesAsync();
                    // Commit - exception would have been thrown if something is wrong
                    await tx2.CommitAsync();
                }

                // niche
                using (var tx2 = await db2.Database.BeginTransactionAsync())
                {
                    // 1) Beolvasás memóriába
                    var rows = await db1.PUPHAX_NICHE.ToListAsync();
                    // 2) Felvitel eredmeny DB-be
                    foreach (var row in rows)
                    {
                        db2.PUPHAX_NICHE.Add(row);
                    }

                    // 3) Mentés
                    inserted += await db2.SaveChangesAsync();
                    // Commit - exception would have been thrown if something is wrong
                    await tx2.CommitAsync();
                }

                // orvosok
                using (var tx = await db2.Database.BeginTransactionAsync())
                {
                    var rows = await db1.PUPHAX_ORVOSOK.ToListAsync();

                    // átmeneti engedély
                    db2.Database.ExecuteSqlRaw(
                        "SET IDENTITY_INSERT dbo.PUPHAX_ORVOSOK ON");
                    foreach (var row in rows)
                    {
                        db2.PUPHAX_ORVOSOK.Add(row);              // ID-val együtt kerül fel
                    }
                    inserted += await db2.SaveChangesAsync();

                    db2.Database.ExecuteSqlRaw(
                        "SET IDENTITY_INSERT dbo.PUPHAX_ORVOSOK OFF");

                    await tx.CommitAsync();
                }

                // szakvkodok
                using (var tx2 = await db2.Database.BeginTransactionAsync())
                {
                    // 1) Beolvasás memóriába
                    var rows = await db1.PUPHAX_SZAKVKODOK.ToListAsync();
                    // 2) Felvitel eredmeny DB-be
                    foreach (var row in rows)
                    {
                        db2.PUPHAX_SZAKVKODOK.Add(row);
                    }

                    // 3) Mentés
                    inserted += await db2.SaveChangesAsync();
                    // Commit - exception would have been thrown if something is wrong
                    await tx2.CommitAsync();
                }

                // tamalap
                using (var tx2 = await db2.Database.BeginTransactionAsync())
                {
                    // 1) Beolvasás memóriába
                    var rows = await db1.PUPHAX_TAMALAP.ToListAsync();
                    // 2) Felvitel eredmeny DB-be
                    foreach (var row in rows)
                    {
                        db2.PUPHAX_TAMALAP.Add(row);
                    }

                    // 3) Mentés
                    inserted += await db2.SaveChangesAsync();
                    // Commit - exception would have been thrown if something is wrong
                    await tx2.CommitAsync();
                }
            }
            catch (DbUpdateException ex) when (ex.InnerException is Microsoft.Data.SqlClient.SqlException sqlEx && sqlEx.Number == 2627)
            {
                // Ismétlődő kulcs: a másolás hiba nélkül megáll
            }
            catch (Exception)
            {
                // throw; keeps the original stack trace. Only a SqlException numbered 2627 is
                // swallowed. Any other error, including a SqlException numbered 2601, reaches the
                // caller.
                throw;
            }

            return inserted;
        }
    }
}
