/*
 * Maps an EF Core entity with a subset of HISTDOKUMENTUM's columns plus ID_OLD. Its key reuses the
 * name ID_HISTDOKUMENTUM but is its own identity column, set up by Configure.
 */
using Elojegyzes.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities;

public class HISTDOKUMENTUM_NAPLO : IEntityTypeConfiguration<HISTDOKUMENTUM_NAPLO>
{
    [Key]
    public decimal ID_HISTDOKUMENTUM { get; set; }
    public decimal FI_HISTORY { get; set; }
    public decimal FI_LEIRAS { get; set; }
    public decimal TIPBELSOSRSZ { get; set; }
    public byte[] SZOVEG { get; set; } = null!;
    public decimal FI_KEZELO { get; set; }
    public DateTime MODDATUM { get; set; }
    /// <summary>
    /// ID_OLD is nullable and has no constraints here; the key itself must stay 0 on insert so that
    /// the database can assign it.
    /// </summary>
    public decimal? ID_OLD { get; set; }
    public string MOD_SOR { get; set; } = null!;
    public string TOLT_SOR { get; set; } = null!;
    public byte[] SZOVEG_NEW { get; set; } = null!;
    public string TIPUS { get; set; } = null!;
    public string CRYPT { get; set; } = null!;

    public void Configure(EntityTypeBuilder<HISTDOKUMENTUM_NAPLO> builder)
    {
        builder.Property(t => t.ID_HISTDOKUMENTUM).UseIdentityColumn();
    }
}
