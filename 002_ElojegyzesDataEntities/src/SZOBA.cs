using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class SZOBA : IEntityTypeConfiguration<SZOBA>
{
    [Key]
    public decimal ID_SZOBA { get; set; }
    public decimal? FI_EGYSEG { get; set; }
    public void Configure(EntityTypeBuilder<SZOBA> builder)
    {
        builder.Property(t => t.ID_SZOBA).UseIdentityColumn(1, 1);
    }
}
