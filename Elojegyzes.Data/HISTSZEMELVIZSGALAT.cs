using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// Only read; no key column is used by the callers, so the type is keyless and cannot be saved.
/// FI_HISTORY is decimal because callers compare it inside an anonymous join key with
/// HISTORY.ID_HISTORY.
/// </summary>
public class HISTSZEMELVIZSGALAT : IEntityTypeConfiguration<HISTSZEMELVIZSGALAT>
{
    public decimal FI_HISTORY { get; set; }
    public decimal? FI_DEP_TIPUS { get; set; }
    public void Configure(EntityTypeBuilder<HISTSZEMELVIZSGALAT> builder)
    {
        builder.HasNoKey();
    }
}
