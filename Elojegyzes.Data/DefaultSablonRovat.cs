/*
 * Entity Framework Core entity and its own type configuration, holding a nullable decimal
 * FI_HISTMINTA and a required int FiSablon.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class DefaultSablonRovat : IEntityTypeConfiguration<DefaultSablonRovat>
{
    [Key]
    public int IdRovat { get; set; }

    /// <summary>
    /// FI_HISTMINTA
    /// </summary>
    public decimal? FI_HISTMINTA { get; set; }

    /// <summary>
    /// FI_SABLON
    /// </summary>
    public int FiSablon { get; set; }

    public void Configure(EntityTypeBuilder<DefaultSablonRovat> builder)
    {
        // IdRovat is generated by the database, starting at 1 and rising by 1 per insert.
        builder.Property(t => t.IdRovat).UseIdentityColumn(1, 1);
    }
}
