/*
 * Entity Framework Core entity acting as its own type configuration, with a decimal key and KOD,
 * MEGNEVEZES and AKTIV text columns.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class VEN_VIZSGALATCELJA : IEntityTypeConfiguration<VEN_VIZSGALATCELJA>
{
    /// <summary>
    /// ID_VEN_VIZSGALATCELJA
    /// </summary>
    [Key]
    public decimal ID_VEN_VIZSGALATCELJA { get; set; }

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

    public void Configure(EntityTypeBuilder<VEN_VIZSGALATCELJA> builder)
    {
        // The key is a SQL Server identity column starting at 1 and rising by 1 per insert.
        builder.Property(t => t.ID_VEN_VIZSGALATCELJA).UseIdentityColumn(1, 1);
    }
}
