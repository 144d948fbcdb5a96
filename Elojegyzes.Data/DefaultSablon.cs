using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// No [Column] names are given here, so unless the context maps them, FIBno, FIBeav and FIRovat use
/// their property names as column names, not the names in their summaries.
/// </summary>
public class DefaultSablon : IEntityTypeConfiguration<DefaultSablon>
{
    /// <summary>
    /// ID_SABLON
    /// </summary>
    [Key]
    public int Id { get; set; }

    /// <summary>
    /// FI_EGYSEG
    /// </summary>
    public decimal? FI_EGYSEG { get; set; }

    /// <summary>
    /// FI_V_TIPUS
    /// </summary>
    public decimal? FI_V_TIPUS { get; set; }

    /// <summary>
    /// FI_BNO
    /// </summary>
    public int? FIBno { get; set; }

    /// <summary>
    /// FI_OENO
    /// </summary>
    public int? FIBeav { get; set; }

    /// <summary>
    /// FI_HISTORIA
    /// </summary>
    public int? FIRovat { get; set; }

    public void Configure(EntityTypeBuilder<DefaultSablon> builder)
    {
        builder.Property(t => t.Id).UseIdentityColumn(1, 1);
    }
}
