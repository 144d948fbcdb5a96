using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// Read-only view filtered by H_TYPE; no key column is used by the callers.
/// </summary>
public class KORLATOZASOK : IEntityTypeConfiguration<KORLATOZASOK>
{
    public decimal? H_TYPE { get; set; }
    public void Configure(EntityTypeBuilder<KORLATOZASOK> builder)
    {
        builder.HasNoKey();
        builder.ToView("KORLATOZASOK");
    }
}
