/*
 * Maps an EF Core entity with a decimal identity key, four byte[] columns and several nullable
 * lock and session columns. The byte arrays are ordinary mapped properties, so EF Core reads all
 * of them whenever it loads an instance.
 */
using Elojegyzes.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities;

public class HISTDOKUMENTUM : IEntityTypeConfiguration<HISTDOKUMENTUM>
{
    [Key]
    public decimal ID_HISTDOKUMENTUM { get; set; }
    public decimal FI_HISTORY { get; set; }
    public decimal FI_LEIRAS { get; set; }
    public decimal TIPBELSOSRSZ { get; set; }
    public byte[] SZOVEG { get; set; } = null!;
    public decimal FI_KEZELO { get; set; }
    public DateTime MODDATUM { get; set; }
    public string speci { get; set; } = null!;
    public string MOD_SOR { get; set; } = null!;
    public string TOLT_SOR { get; set; } = null!;
    public string LEIRAS_TEXT { get; set; } = null!;
    public string JEL { get; set; } = null!;
    public byte[] PDF { get; set; } = null!;
    public string COMPUTER_NAME { get; set; } = null!;
    /// <summary>
    /// LOCK_KEZELO through LOCK_DAT2 are ordinary nullable columns; none is configured as a
    /// concurrency token, so EF Core does not use them to detect conflicting updates.
    /// </summary>
    public decimal? LOCK_KEZELO { get; set; }
    public decimal? SPID { get; set; }
    public DateTime? LOGIN_TIME { get; set; }
    public DateTime? LOCK_TIME { get; set; }
    public string GEP2 { get; set; } = null!;
    public string KEZELO2 { get; set; } = null!;
    public DateTime? LOCK_DAT2 { get; set; }
    public byte[] SZOVEG_NEW { get; set; } = null!;
    public string TIPUS { get; set; } = null!;
    public byte[] PDF_NEW { get; set; } = null!;
    public string CRYPT { get; set; } = null!;

    public void Configure(EntityTypeBuilder<HISTDOKUMENTUM> builder)
    {
        // ID_HISTDOKUMENTUM is generated by the database and filled into the entity after
        // SaveChanges.
        builder.Property(t => t.ID_HISTDOKUMENTUM).UseIdentityColumn();
    }
}
