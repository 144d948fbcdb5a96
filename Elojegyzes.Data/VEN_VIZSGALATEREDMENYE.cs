/*
 * Entity Framework Core entity and its own type configuration; each row has a decimal key plus
 * KOD, MEGNEVEZES and AKTIV as strings.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class VEN_VIZSGALATEREDMENYE : IEntityTypeConfiguration<VEN_VIZSGALATEREDMENYE>
{
    /// <summary>
    /// ID_VEN_VIZSGALATEREDMENYE
    /// </summary>
    [Key]
    public decimal ID_VEN_VIZSGALATEREDMENYE { get; set; }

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

    public void Configure(EntityTypeBuilder<VEN_VIZSGALATEREDMENYE> builder)
    {
        // Seed 1, step 1: the database assigns the key when a row is inserted, so callers leave it
        // at 0.
        builder.Property(t => t.ID_VEN_VIZSGALATEREDMENYE).UseIdentityColumn(1, 1);
    }
}
