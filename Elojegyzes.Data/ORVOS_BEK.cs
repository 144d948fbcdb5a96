/*
 * Maps an ORVOS_BEK row of just the two int values IF_BEKORV and IF_BEKULDO; Configure adds
 * nothing.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class ORVOS_BEK: IEntityTypeConfiguration<ORVOS_BEK>
{
    [Key]
    public int IF_BEKORV { get; set; }

    [Key]
    public int IF_BEKULDO { get; set; }

    public void Configure(EntityTypeBuilder<ORVOS_BEK> builder)
    {
    }
}
