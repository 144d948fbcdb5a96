/*
 * Maps an OLTASOK_ELLEN lookup row with optional MEGNEV, ARCHIV and kod text, keyed by a
 * database-generated ID_ELLEN.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class OLTASOK_ELLEN: IEntityTypeConfiguration<OLTASOK_ELLEN>
{
    [Key]
    public decimal ID_ELLEN { get; set; }

    public string? MEGNEV { get; set; }

    public string? ARCHIV { get; set; }

    public string? kod { get; set; }

    public void Configure(EntityTypeBuilder<OLTASOK_ELLEN> builder)
    {
        // Needed because EF Core does not value-generate decimal keys by convention; rows get 1,
        // 2, 3 on insert.
        builder.Property(t => t.ID_ELLEN)
                .UseIdentityColumn(1, 1);
    }
}
