/*
 * Entity with just two columns, IF_CSOP and IF_EGYSEG, both marked [Key], so a row only records
 * that the two values go together.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
  public class EGYSEG_ELLENORZO_TETELEK : IEntityTypeConfiguration<EGYSEG_ELLENORZO_TETELEK>
  {
    [Key]
    public string? IF_CSOP { get; set; }
    [Key]
    public decimal IF_EGYSEG { get; set; }

    public void Configure(EntityTypeBuilder<EGYSEG_ELLENORZO_TETELEK> builder)
    {
    }
  }
}
