/*
 * Maps FE_DOLGOZO with ID_DOLGOZO as a database-assigned identity key (seed 1, step 1).
 * FI_MUNKAVALLALO and FI_BETEG are nullable decimals, so a row may hold neither, and FI_ENG_NYILV
 * is kept as a string.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class FE_DOLGOZO : IEntityTypeConfiguration<FE_DOLGOZO>
{
    [Key]
    public decimal ID_DOLGOZO { get; set; }
    public decimal? FI_MUNKAVALLALO { get; set; }
    public decimal? FI_BETEG { get; set; }
    public string FI_ENG_NYILV { get; set; }
    public void Configure(EntityTypeBuilder<FE_DOLGOZO> builder)
    {
        builder.Property(t => t.ID_DOLGOZO).UseIdentityColumn(1, 1);
    }
}
