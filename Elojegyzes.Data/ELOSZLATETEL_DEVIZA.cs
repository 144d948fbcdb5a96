/*
 * Maps an ELOSZLATETEL_DEVIZA row tying FI_ELOSZLA, FI_DEVIZA and FI_BSRSZ values to an optional
 * amount, under a database-generated ID.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class ELOSZLATETEL_DEVIZA: IEntityTypeConfiguration<ELOSZLATETEL_DEVIZA>
{
    [Key]
    public decimal ID { get; set; }

    public decimal FI_ELOSZLA { get; set; }

    /// <summary>
    /// Non-nullable, unlike OSSZEG, so a value is expected on every row.
    /// </summary>
    public string FI_DEVIZA { get; set; }

    public decimal? OSSZEG { get; set; }

    public decimal FI_BSRSZ { get; set; }

    public decimal? TetelId { get; set; }

    public void Configure(EntityTypeBuilder<ELOSZLATETEL_DEVIZA> builder)
    {
        // Seed 1 and step 1 mean inserts receive 1, 2, 3 and so on; keep ID at 0 on new entities.
        builder.Property(t => t.ID)
                .UseIdentityColumn(1, 1);
    }
}
