/*
 * Maps a KEZELO_ELOSZLA row pairing FI_KEZELO with FI_ELOSZLA, plus an optional amount and ARCHIV
 * marker, under a database-generated ID.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class KEZELO_ELOSZLA: IEntityTypeConfiguration<KEZELO_ELOSZLA>
{
    [Key]
    public decimal ID { get; set; }

    public decimal FI_KEZELO { get; set; }

    public decimal FI_ELOSZLA { get; set; }

    /// <summary>
    /// Nullable, so a row can exist with no amount stored.
    /// </summary>
    public decimal? OSSZEG { get; set; }

    public string? ARCHIV { get; set; }

    public void Configure(EntityTypeBuilder<KEZELO_ELOSZLA> builder)
    {
        // The server assigns ID on insert, starting at 1 and rising by 1.
        builder.Property(t => t.ID)
                .UseIdentityColumn(1, 1);
    }
}
