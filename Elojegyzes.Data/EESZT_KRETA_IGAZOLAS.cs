/*
 * Maps one row to an EF Core entity with a database-generated key. KEZD, VEGE and KIALLITVA are
 * non-nullable dates, so an unset one is saved as DateTime.MinValue instead of null, whereas
 * FELMENTES_KEZD and FELMENTES_VEGE are nullable.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// Az EESZT-ből KRÉTA-ba átvett igazolás adatai
/// </summary>
public class EESZT_KRETA_IGAZOLAS : IEntityTypeConfiguration<EESZT_KRETA_IGAZOLAS>
{
    [Key]
    public decimal ID_EESZT_KRETA_IGAZOLAS { get; set; }

    /// <summary>
    /// FI_HISTORY and FI_BETEG are non-nullable decimals with no relationship declared, so an unset
    /// one is saved as 0.
    /// </summary>
    public decimal FI_HISTORY { get; set; }

    public DateTime KEZD { get; set; }

    public DateTime VEGE { get; set; }

    /// <summary>
    /// FELMENTES, EESZT_ID, AKTIV and KULDHETO use null! only to silence the compiler; they map as
    /// required, so each needs a value before saving.
    /// </summary>
    public string FELMENTES { get; set; } = null!;

    public DateTime? FELMENTES_KEZD { get; set; }

    public DateTime? FELMENTES_VEGE { get; set; }

    public string? MEGJEGYZES { get; set; }

    public DateTime KIALLITVA { get; set; }

    public string EESZT_ID { get; set; } = null!;

    public string AKTIV { get; set; } = null!;

    public decimal FI_BETEG { get; set; }

    public string KULDHETO { get; set; } = null!;

    public string? STATUSZ { get; set; }

    public string? STATUSZNEV { get; set; }

    /// <summary>
    /// PDF is a string, not a byte array, so any binary content has to be encoded as text before it
    /// is stored.
    /// </summary>
    public string? PDF { get; set; }

    /// <summary>
    /// Aki leküldte
    /// </summary>
    public decimal? FI_KEZELO { get; set; }

    public void Configure(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<EESZT_KRETA_IGAZOLAS> builder)
    {
        // Identity column seeded at 1 with step 1.
        builder.Property(t => t.ID_EESZT_KRETA_IGAZOLAS).UseIdentityColumn(1, 1);
    }
}
