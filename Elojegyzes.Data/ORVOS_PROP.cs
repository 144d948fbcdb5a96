/*
 * Maps an ORVOS_PROP row linking a decimal FI_KEZELO to an int FI_ORVOS_TULAJDONSAGOK; Configure
 * is empty.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class ORVOS_PROP : IEntityTypeConfiguration<ORVOS_PROP>
{
    /// <summary>
    /// A single int key, which EF Core treats as generated on add by convention, even with no
    /// UseIdentityColumn call.
    /// </summary>
    [Key]
    public int ID_PROP { get; set; }

    public decimal FI_KEZELO { get; set; }

    public int FI_ORVOS_TULAJDONSAGOK { get; set; }

    public void Configure(EntityTypeBuilder<ORVOS_PROP> builder)
    {
    }
}
