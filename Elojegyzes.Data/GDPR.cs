/*
 * Maps an EF Core entity keyed by the byte array BHASH. Configure is empty, so no value generation
 * applies, and every row needs its key set before saving.
 */
using Elojegyzes.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities;

public class GDPR : IEntityTypeConfiguration<GDPR>
{
    [Key]
    public byte[] BHASH { get; set; } = null!;
    public byte[] SHASH { get; set; } = null!;

    public void Configure(EntityTypeBuilder<GDPR> builder)
    {
    }
}
