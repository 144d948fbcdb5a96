/*
 * Maps one EF Core entity. Configure makes its int key an IDENTITY column that SQL Server fills on
 * insert, while MEGNEV and ARCHIV stay optional strings.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class ORVOS_TULAJDONSAGOK: IEntityTypeConfiguration<ORVOS_TULAJDONSAGOK>
{
    /// <summary>
    /// Leave this unset before insert, because EF reads the generated value back after SaveChanges.
    /// </summary>
    [Key]
    public int ID_ORVOS_TULAJDONSAGOK { get; set; }

    public string? MEGNEV { get; set; }

    public string? ARCHIV { get; set; }

    public void Configure(EntityTypeBuilder<ORVOS_TULAJDONSAGOK> builder)
    {
        // Explicit identity with seed 1 and step 1. The int type matches
        // ORVOS_PROP.FI_ORVOS_TULAJDONSAGOK.
        builder.Property(t => t.ID_ORVOS_TULAJDONSAGOK)
                .UseIdentityColumn(1, 1);
    }
}
