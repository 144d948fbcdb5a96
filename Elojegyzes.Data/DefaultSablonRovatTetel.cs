/*
 * Entity Framework Core entity and its own type configuration for a row of text (Szoveg) stored
 * with nullable FiRovat, FI_LEIRAS and FiSablon values.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class DefaultSablonRovatTetel : IEntityTypeConfiguration<DefaultSablonRovatTetel>
{
    /// <summary>
    /// ID_ROVAT_TETEL
    /// </summary>
    [Key]
    public int Id { get; set; }

    /// <summary>
    /// FI_ROVAT
    /// </summary>
    public int? FiRovat { get; set; }

    /// <summary>
    /// FI_LEIRAS
    /// </summary>
    public decimal? FI_LEIRAS { get; set; }

    /// <summary>
    /// SZOVEG
    /// </summary>
    public string Szoveg { get; set; }

    /// <summary>
    /// FI_SABLON
    /// </summary>
    public int? FiSablon { get; set; }

    public void Configure(EntityTypeBuilder<DefaultSablonRovatTetel> builder)
    {
        // Identity seed 1, step 1, so Id is left for the database to fill on insert; a row added
        // with Id 0 gets the next number.
        builder.Property(t => t.Id).UseIdentityColumn(1, 1);
    }
}
