/*
 * Entity Framework Core entity serving as its own type configuration, with a decimal key and KOD,
 * MEGNEVEZES and AKTIV text columns.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class VEN_VIZSGALATTIPUS : IEntityTypeConfiguration<VEN_VIZSGALATTIPUS>
{
    /// <summary>
    /// ID_VEN_VIZSGALATTIPUS
    /// </summary>
    [Key]
    public decimal ID_VEN_VIZSGALATTIPUS { get; set; }

    /// <summary>
    /// KOD
    /// </summary>
    public string KOD { get; set; }

    /// <summary>
    /// MEGNEVEZES
    /// </summary>
    public string MEGNEVEZES { get; set; }

    /// <summary>
    /// AKTIV
    /// </summary>
    public string AKTIV { get; set; }

    public void Configure(EntityTypeBuilder<VEN_VIZSGALATTIPUS> builder)
    {
        // Identity seed 1, step 1: keys come from the database as 1, 2, 3 on insert.
        builder.Property(t => t.ID_VEN_VIZSGALATTIPUS).UseIdentityColumn(1, 1);
    }
}
