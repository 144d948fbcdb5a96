/*
 * Maps one row to an EF Core entity with a database-generated key. The row has required
 * LAB_REQ_CODE and AKTIV values and nullable KOD, LOINC, OENO and other text columns.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class EESZT_LAB_REQ_CODE : IEntityTypeConfiguration<EESZT_LAB_REQ_CODE>
{
    [Key]
    public decimal ID_EESZT_LAB_REQ_CODE { get; set; }
    
    /// <summary>
    /// LAB_REQ_CODE is required, but this configuration sets no unique index, so two rows may hold
    /// the same code.
    /// </summary>
    public string LAB_REQ_CODE { get; set; } = null!;

    public string? MEGNEVEZES { get; set; }

    public string? KOD { get; set; }

    public string? SZAKTERULET { get; set; }

    public string? TIPUS { get; set; }

    public string? OENO { get; set; }

    public string? LOINC { get; set; }

    public string? PARAM { get; set; }

    public string? KIEG { get; set; }

    public string? MINTA_TIPUS { get; set; }

    public string AKTIV { get; set; } = null!;

    public void Configure(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<EESZT_LAB_REQ_CODE> builder)
    {
        // Identity column starting at 1 and adding 1 per row.
        builder.Property(t => t.ID_EESZT_LAB_REQ_CODE).UseIdentityColumn(1, 1);
    }
}
