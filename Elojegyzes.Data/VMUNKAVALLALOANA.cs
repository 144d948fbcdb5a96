/*
 * Maps the VMUNKAVALLALOANA view as a keyless entity type. Its rows are never tracked or saved,
 * which is enough for counting them. The start date and the start time come from two separate
 * nullable columns.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// Read-only view; callers only count its rows.
/// </summary>
public class VMUNKAVALLALOANA : IEntityTypeConfiguration<VMUNKAVALLALOANA>
{
    public decimal? FI_EGYSEG { get; set; }
    public decimal? FI_KARTONOZO { get; set; }
    public DateTime? MUNKAKEZD_DATUM { get; set; }
    public TimeSpan? MUNKAKEZD_IDO { get; set; }
    public void Configure(EntityTypeBuilder<VMUNKAVALLALOANA> builder)
    {
        builder.HasNoKey();
        builder.ToView("VMUNKAVALLALOANA");
    }
}
