/*
 * Maps one row to an EF Core entity with a database-generated key. It holds ID and VERSION text, a
 * STATUS, HIBA and VALASZ_DATUM group, and two parallel groups for UPD and DEL, each with its own
 * status, error and date.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class EESZT_MIGRACIO : IEntityTypeConfiguration<EESZT_MIGRACIO>
{
    [Key]
    public decimal ID_EESZT_MIGRACIO { get; set; }
    
    /// <summary>
    /// FI_HISTORY is a non-nullable decimal, so an unset value is saved as 0.
    /// </summary>
    public decimal FI_HISTORY { get; set; }

    public string? VERSION { get; set; }

    /// <summary>
    /// [Key] makes ID_EESZT_MIGRACIO the primary key, so this ID is an ordinary text column.
    /// </summary>
    public string? ID { get; set; }

    public string? HIBA { get; set; }

    public string? STATUS { get; set; }

    public DateTime? VALASZ_DATUM { get; set; }

    public string? UPD { get; set; }

    public string? DEL { get; set; }

    public string? UPD_STATUS { get; set; }

    public string? UPD_HIBA { get; set; }

    public DateTime? UPD_DATUM { get; set; }

    public string? DEL_STATUS { get; set; }

    public string? DEL_HIBA { get; set; }

    public DateTime? DEL_DATUM { get; set; }

    public void Configure(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<EESZT_MIGRACIO> builder)
    {
        // Identity column starting at 1 and adding 1 per row.
        builder.Property(t => t.ID_EESZT_MIGRACIO).UseIdentityColumn(1, 1);
    }
}
