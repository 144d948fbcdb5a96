/*
 * Entity Framework Core entity, configured by its own Configure, that stores a nullable FiSablon
 * next to BNO values held both as nullable decimal FI_BNO and nullable int FiBno.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class DefaultSablonBnotETEL : IEntityTypeConfiguration<DefaultSablonBnotETEL>
{
    /// <summary>
    /// ID_SABLON_TETEL
    /// </summary>
    [Key]
    public int Id { get; set; }

    /// <summary>
    /// FI_BNO
    /// </summary>
    public decimal? FI_BNO { get; set; }

    /// <summary>
    /// FI_BNO
    /// </summary>
    public int? FiBno { get; set; }

    /// <summary>
    /// FI_SABLON
    /// </summary>
    public int? FiSablon { get; set; }

    public void Configure(EntityTypeBuilder<DefaultSablonBnotETEL> builder)
    {
        // Seed 1, step 1: the database fills Id on insert, so it is left unset when adding a row.
        builder.Property(t => t.Id).UseIdentityColumn(1, 1);
    }
}
