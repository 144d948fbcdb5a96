/*
 * Defines an EF Core entity that carries its own configuration: every string and DateTime property
 * is non-nullable, and Configure turns the decimal key into an identity column when the
 * configuration is applied to a model builder.
 */
using Elojegyzes.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities;

public class FOG_SZURES : IEntityTypeConfiguration<FOG_SZURES>
{
    [Key]
    public decimal ID_FOG_SZURES { get; set; }
    public decimal FI_HISTORY { get; set; }
    public decimal FI_KEZELO { get; set; }
    /// <summary>
    /// DATUM and MODDATUM are non-nullable, so a value the caller never sets is sent as
    /// DateTime.MinValue rather than left out.
    /// </summary>
    public DateTime DATUM { get; set; }
    public string REGISTER { get; set; } = null!;
    public string STO { get; set; } = null!;
    public string PARA { get; set; } = null!;
    public string CARI { get; set; } = null!;
    public string HIANY { get; set; } = null!;
    public string RENDELL { get; set; } = null!;
    public string EGYEB { get; set; } = null!;
    public string KEZELES { get; set; } = null!;
    public string SZAJ { get; set; } = null!;
    public string PARADON { get; set; } = null!;
    public string POTLAS { get; set; } = null!;
    public string SZABALYOZAS { get; set; } = null!;
    public string SZAJ_TEXT { get; set; } = null!;
    public string PARADON_TEXT { get; set; } = null!;
    public string POTLAS_TEXT { get; set; } = null!;
    public string SZABALYOZAS_TEXT { get; set; } = null!;
    public DateTime MODDATUM { get; set; }
    public string FEJLODES { get; set; } = null!;

    public void Configure(EntityTypeBuilder<FOG_SZURES> builder)
    {
        // Leave ID_FOG_SZURES at 0 on insert; otherwise EF Core sends the explicit value in the
        // INSERT instead of letting the identity column generate it.
        builder.Property(t => t.ID_FOG_SZURES).UseIdentityColumn();
    }
}
