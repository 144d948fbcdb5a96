/*
 * Log entry entity for Entity Framework Core and its own type configuration; all text columns are
 * nullable, while CreatedAt is not.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class DbLog : IEntityTypeConfiguration<DbLog>
{
    [Key]
    public int Id { get; set; }
    public string? CommandText { get; set; }
    public DateTime CreatedAt { get; set; }
    public string? UserName { get; set; }
    public string? Marker { get; set; }
    public string? Esemeny { get; set; }
    public string? LogValue { get; set; }
    
    public string? ResultsJson { get; set; }

    public void Configure(EntityTypeBuilder<DbLog> builder)
    {
        // Identity seed 1, step 1: the database assigns Id 1, 2, 3 as rows are inserted.
        builder.Property(t => t.Id).UseIdentityColumn(1, 1);
    }
}
