/*
 * Maps an OSSZEF row that pairs two optional codes, KOD1 and KOD2, under a database-generated ID.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class OSSZEF: IEntityTypeConfiguration<OSSZEF>
{
    [Key]
    public decimal ID { get; set; }

    public string? KOD1 { get; set; }
    public string? KOD2 { get; set; }

    public void Configure(EntityTypeBuilder<OSSZEF> builder)
    {
        // Decimal keys need this explicit call; the server numbers rows 1, 2, 3 in insert order.
        builder.Property(t => t.ID)
                .UseIdentityColumn(1, 1);
    }
}
