/*
 * Entity Framework Core entity, configured by its own Configure, that stores a nullable FiSablon
 * next to two nullable values both documented as FI_OENO: decimal FI_BEAV and int FiBeav.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class DefaultSablonOENOTetel : IEntityTypeConfiguration<DefaultSablonOENOTetel>
{
    /// <summary>
    /// ID_SABLON_OENO_TETEL
    /// </summary>
    [Key]
    public int Id { get; set; }

    /// <summary>
    /// FI_OENO
    /// </summary>
    public decimal? FI_BEAV { get; set; }

    /// <summary>
    /// FI_OENO
    /// </summary>
    public int? FiBeav { get; set; }

    /// <summary>
    /// FI_SABLON
    /// </summary>
    public int? FiSablon { get; set; }

    public void Configure(EntityTypeBuilder<DefaultSablonOENOTetel> builder)
    {
        // Seed 1, step 1: the database assigns Id on insert.
        builder.Property(t => t.Id).UseIdentityColumn(1, 1);
    }
}
