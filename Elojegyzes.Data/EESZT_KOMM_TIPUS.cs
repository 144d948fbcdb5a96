/*
 * Maps one row of nullable MODUL, FUGGVENY and KOMM_TIPUS text, with a required AKTIV value, to an
 * EF Core entity with a database-generated key.
 */
using Elojegyzes.Data;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// A kommunikációk itt naprakészen tartott katalógusa.
/// </summary>
public class EESZT_KOMM_TIPUS : IEntityTypeConfiguration<EESZT_KOMM_TIPUS>
{
    [Key] public decimal ID_EESZT_KOMM_TIPUS { get; set; }

    public string? MODUL { get; set; } // SL00016: TTT4

    public string? FUGGVENY { get; set; } // SL00017: Send4

    public string? KOMM_TIPUS { get; set; } // SL00001: EnopApi

    public string? MEGJEGYZES { get; set; }

    /// <summary>
    /// The null! initializer only silences the compiler; the column maps as required, so a new
    /// entity still needs a value before saving.
    /// </summary>
    public string AKTIV { get; set; } = null!;

    public void Configure(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<EESZT_KOMM_TIPUS> builder)
    {
        // Identity column starting at 1 and adding 1 per row.
        builder.Property(t => t.ID_EESZT_KOMM_TIPUS).UseIdentityColumn(1, 1);
    }
}
