/*
 * Maps one row to an EF Core entity with a database-generated key. The row holds KERES and VALASZ
 * text with their dates, separate KERES_XML and VALASZ_XML columns, HIBA_KOD and HIBA_LEIRAS, and
 * further values such as UTEMEZVE and PROBALKOZAS.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class EESZT_KOMMUNIKACIO : IEntityTypeConfiguration<EESZT_KOMMUNIKACIO>
{
    [Key]
    public decimal ID_EESZT_KOMMUNIKACIO { get; set; }

    public decimal? FI_HISTORY { get; set; }

    /// <summary>
    /// FI_KEZELO is a non-nullable decimal, so an unset value is saved as 0.
    /// </summary>
    public decimal FI_KEZELO { get; set; }

    public string? KULDENDO { get; set; }

    /// <summary>
    /// KOMM_TIPUS is required; the null! initializer only silences the compiler, so a new row still
    /// needs a real value. EESZT_KOMM_TIPUS has a KOMM_TIPUS column of the same name, but no
    /// relationship links the two.
    /// </summary>
    public string KOMM_TIPUS { get; set; } = null!;

    public string? MODUL { get; set; }

    public string? FUGGVENY { get; set; }

    public string? EESZT_USER { get; set; }

    public string? EESZT_PASS { get; set; }

    public string? EESZT_TOKEN { get; set; }

    /// <summary>
    /// KERES, VALASZ, KERES_XML and VALASZ_XML are four independent columns, and writing one does
    /// not fill its pair.
    /// </summary>
    public string? KERES { get; set; }

    public DateTime? KERES_DATUM { get; set; }

    public string? VALASZ { get; set; }

    public DateTime? VALASZ_DATUM { get; set; }

    public string? HIBA_KOD { get; set; }

    public string? HIBA_LEIRAS { get; set; }

    public string? KOMM_ID { get; set; }

    public decimal? FI_VIZSKER { get; set; }

    public decimal? KOD_SOR { get; set; }

    /// <summary>
    /// PROBALKOZAS is decimal?, and in C# null + 1 is still null, so incrementing it on a row where
    /// it is null leaves it null.
    /// </summary>
    public decimal? PROBALKOZAS { get; set; }

    public string? ERROR_MESSAGES { get; set; }

    public DateTime? UTEMEZVE { get; set; }

    public string? KERES_XML { get; set; }

    public decimal? FI_EESZT_COV2_STATUSZLAP { get; set; }

    public string? VALASZ_XML { get; set; }
    
    public decimal? FI_FERTOZO { get; set; }

    public decimal? FI_EGYSEG { get; set; }

    public decimal? FI_BETEG { get; set; }

    public void Configure(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<EESZT_KOMMUNIKACIO> builder)
    {
        // Identity column seeded at 1 with step 1; the key stays 0 on a new entity until saving.
        builder.Property(t => t.ID_EESZT_KOMMUNIKACIO).UseIdentityColumn(1, 1);
    }
}
