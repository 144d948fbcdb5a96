/*
 * Maps a row of text values, such as ID_VALUE, DISPLAYNAME, DESCRIPTION and HELPTEXT, to an EF
 * Core entity with a database-generated key; every column except the key is nullable.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class EESZT_EPROFIL_TORZS : IEntityTypeConfiguration<EESZT_EPROFIL_TORZS>
{
    [Key]
    public decimal ID_EESZT_EPROFIL_TORZS { get; set; }

    public string? TORZSNEV { get; set; }

    /// <summary>
    /// ID_VALUE is a text column separate from the decimal primary key, and this configuration sets
    /// no index or uniqueness on it.
    /// </summary>
    public string? ID_VALUE { get; set; }

    public string? DISPLAYNAME { get; set; }

    public string? DESCRIPTION { get; set; }

    public string? HELPTEXT { get; set; }
    
    public string? MOD_SOR { get; set; }

    public string? TOLT_SOR { get; set; }

    public string? TOLT_SZOV { get; set; }

    public void Configure(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<EESZT_EPROFIL_TORZS> builder)
    {
        // Identity column starting at 1 and adding 1 per row.
        builder.Property(t => t.ID_EESZT_EPROFIL_TORZS).UseIdentityColumn(1, 1);
    }
}
