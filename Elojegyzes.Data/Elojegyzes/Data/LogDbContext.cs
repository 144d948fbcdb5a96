/*
 * EF Core context over two log tables; its options arrive through the constructor, and its model
 * setup changes only how error-log timestamps are stored.
 */
using System;
using Elojegyzes.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes.Data;

public class LogDbContext(DbContextOptions<LogDbContext> options) : DbContext(options)
{
    public DbSet<DbLog> DbLog { get; set; }

    public DbSet<ErrorLog> ErrorLog { get; set; }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // CreatedAt is relabelled as UTC without shifting its clock value, stored as a zero-offset
        // DateTimeOffset, and read back as a UTC DateTime; local times therefore keep their
        // wall-clock digits.
        modelBuilder.Entity<ErrorLog>()
            .Property(e => e.CreatedAt)
            .HasConversion(
                v => new DateTimeOffset(DateTime.SpecifyKind(v, DateTimeKind.Utc)),
                v => v.UtcDateTime);
    }
}
