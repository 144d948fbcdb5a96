/*
 * Maps an EF Core entity whose only column is the decimal key ID_BETEG, which Configure sets up as
 * a database identity column.
 */
using Elojegyzes.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities;

public class GDPR_BETEG : IEntityTypeConfiguration<GDPR_BETEG>
{
    [Key]
    public decimal ID_BETEG { get; set; }

    public void Configure(EntityTypeBuilder<GDPR_BETEG> builder)
    {
        builder.Property(t => t.ID_BETEG).UseIdentityColumn();
    }
}
