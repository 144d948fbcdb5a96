/*
 * Entity Framework Core entity that configures itself; it stores KOD, MEGNEVEZES and AKTIV as
 * strings under a decimal key.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class VEN_OKMANYTIPUS : IEntityTypeConfiguration<VEN_OKMANYTIPUS>
{
    /// <summary>
    /// ID_VEN_OKMANYTIPUS
    /// </summary>
    [Key]
    public decimal ID_VEN_OKMANYTIPUS { get; set; }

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

    public void Configure(EntityTypeBuilder<VEN_OKMANYTIPUS> builder)
    {
        // Identity seed 1 and increment 1: the first inserted row gets key 1, the next 2, and so
        // on.
        builder.Property(t => t.ID_VEN_OKMANYTIPUS).UseIdentityColumn(1, 1);
    }
}
