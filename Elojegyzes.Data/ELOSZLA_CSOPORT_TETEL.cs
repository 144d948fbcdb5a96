/*
 * Maps an ELOSZLA_CSOPORT_TETEL link row holding one FI_ELOSZLA_CSOPORT value and one FI_ELOSZLA
 * value, with a database-generated ID.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class ELOSZLA_CSOPORT_TETEL: IEntityTypeConfiguration<ELOSZLA_CSOPORT_TETEL>
{
    [Key]
    public decimal ID { get; set; }

    public decimal FI_ELOSZLA_CSOPORT { get; set; }

    public decimal FI_ELOSZLA { get; set; }

    public void Configure(EntityTypeBuilder<ELOSZLA_CSOPORT_TETEL> builder)
    {
        // A decimal key is not generated by convention, so this call makes the server number new
        // rows from 1 upward.
        builder.Property(t => t.ID)
                .UseIdentityColumn(1, 1);
    }
}
