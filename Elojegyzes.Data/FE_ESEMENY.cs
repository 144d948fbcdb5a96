using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// Only read; no key column is used by the callers, so the type is keyless and cannot be saved.
/// </summary>
public class FE_ESEMENY : IEntityTypeConfiguration<FE_ESEMENY>
{
    public decimal? FI_MUNKAVALLALO { get; set; }
    public decimal? FI_ESEMENY_TIPUS { get; set; }
    public string SORSZAM { get; set; }
    public void Configure(EntityTypeBuilder<FE_ESEMENY> builder)
    {
        builder.HasNoKey();
    }
}
