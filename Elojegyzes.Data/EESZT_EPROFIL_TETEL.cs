/*
 * Maps one row to an EF Core entity with a database-generated key. It carries the FI_EESZT_EPROFIL
 * number but declares no navigation property or relationship, so EF Core treats that value as an
 * ordinary column and neither loads nor checks a matching row.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class EESZT_EPROFIL_TETEL : IEntityTypeConfiguration<EESZT_EPROFIL_TETEL>
{
    [Key]
    public decimal ID_EESZT_EPROFIL_TETEL { get; set; }

    /// <summary>
    /// A non-nullable decimal defaults to 0 when not set, and it is stored as 0, not as an empty
    /// value.
    /// </summary>
    public decimal FI_EESZT_EPROFIL { get; set; }

    public string? ADAT_EESZT_ID { get; set; }

    public string? ADATSZERKEZET_EESZT_ID { get; set; }

    public decimal? ADATSZERKEZETVERZIO { get; set; }

    /// <summary>
    /// The INSERT, MODIFY and DELETE date and by pairs are plain nullable columns; nothing in this
    /// class fills them, so whichever code writes the row sets them.
    /// </summary>
    public DateTime? INSERTDATUM { get; set; }

    public string? INSERTBY { get; set; }

    public DateTime? MODIFYDATUM { get; set; }

    public string? MODIFYBY { get; set; }

    public DateTime? DELETEDATUM { get; set; }

    public string? DELETEBY { get; set; }

    public string? ADATTIPUS { get; set; }

    public string? ADATALTIPUS { get; set; }

    public string? CSOPORTID { get; set; }

    public string? TIPUSID { get; set; }

    public string? KULCS { get; set; }

    public string? ERTEK { get; set; }

    public string? MODOSITVA { get; set; }

    public DateTime? LETOLTVE { get; set; }

    public string? MOD_SOR { get; set; }

    public string? TOLT_SOR { get; set; }
    
    public string? TOLT_SZOV { get; set; }

    public void Configure(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<EESZT_EPROFIL_TETEL> builder)
    {
        // Identity column seeded at 1 with step 1; a new entity keeps the key at 0 until saving
        // returns the generated value.
        builder.Property(t => t.ID_EESZT_EPROFIL_TETEL).UseIdentityColumn(1, 1);
    }
}
