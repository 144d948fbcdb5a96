/*
 * Maps one row to an EF Core entity whose own Configure method sets up the generated key; those
 * settings take effect only when the model builder applies this class as a configuration.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class EESZT_EPROFIL_ADATSZERK_CS : IEntityTypeConfiguration<EESZT_EPROFIL_ADATSZERK_CS>
{
    [Key]
    public decimal ID_EESZT_EPROFIL_ADATSZERK_CS { get; set; }

    public string? CSOPORTID { get; set; }
    
    public string? MEGNEVEZES { get; set; }

    /// <summary>
    /// Unlike the string? columns, AKTIV is non-nullable, which EF Core maps as a required column
    /// when nullable reference types are enabled.
    /// </summary>
    public string AKTIV { get; set; }
    
	public string? MOD_SOR { get; set; }

    public string? TOLT_SOR { get; set; }

    public string? TOLT_SZOV { get; set; }

    public void Configure(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<EESZT_EPROFIL_ADATSZERK_CS> builder)
    {
        // The key is an identity column seeded at 1 and stepping by 1, so a new entity keeps it at
        // 0 until SaveChanges reads back the database value.
        builder.Property(t => t.ID_EESZT_EPROFIL_ADATSZERK_CS).UseIdentityColumn(1, 1);
    }
}
