/*
 * Entity Framework Core entity holding only an int key; its own Configure makes IdBno a SQL Server
 * identity column, numbered 1, 2, 3 as rows are inserted.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class DefaultSablonBno : IEntityTypeConfiguration<DefaultSablonBno>
{
    /// <summary>
    /// ID_BNO
    /// </summary>
    [Key]
    public int IdBno { get; set; }

    public void Configure(EntityTypeBuilder<DefaultSablonBno> builder)
    {
        builder.Property(t => t.IdBno).UseIdentityColumn(1, 1);
    }
}
