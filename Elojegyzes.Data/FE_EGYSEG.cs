/*
 * Maps FE_EGYSEG with ID_EGYSEG as an identity key (seed 1, step 1). ID_IGEN_FOEGYSEG is a
 * nullable decimal, so rows without that value stay valid.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class FE_EGYSEG : IEntityTypeConfiguration<FE_EGYSEG>
{
    [Key]
    public decimal ID_EGYSEG { get; set; }
    public decimal? ID_IGEN_FOEGYSEG { get; set; }
    public void Configure(EntityTypeBuilder<FE_EGYSEG> builder)
    {
        builder.Property(t => t.ID_EGYSEG).UseIdentityColumn(1, 1);
    }
}
