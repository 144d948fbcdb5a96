/*
 * Entity Framework Core entity and its own type configuration, with a decimal key plus MEGNEVEZES,
 * KOD_REC and AKTIV text columns.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class OKMANYTIPUS : IEntityTypeConfiguration<OKMANYTIPUS>
{
    /// <summary>
    /// ID_OKMANYTIPUS
    /// </summary>
    [Key]
    public decimal ID_OKMANYTIPUS { get; set; }

    /// <summary>
    /// MEGNEVEZES
    /// </summary>
    public string MEGNEVEZES { get; set; }

    /// <summary>
    /// KOD_REC
    /// </summary>
    public string KOD_REC { get; set; }

    /// <summary>
    /// AKTIV
    /// </summary>
    public string AKTIV { get; set; }

    public void Configure(EntityTypeBuilder<OKMANYTIPUS> builder)
    {
        // The decimal key becomes an identity column: seed 1, step 1, filled by the database on
        // insert, so it stays 0 until then.
        builder.Property(t => t.ID_OKMANYTIPUS).UseIdentityColumn(1, 1);
    }
}
