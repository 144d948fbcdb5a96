/*
 * Entity pairing IF_EGYSEG with IF_EGYSEGPAR, plus MOD_SOR, TOLT_SOR and TOLT_SZOV text.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
  public class EGYSPAR : IEntityTypeConfiguration<EGYSPAR>
  {
    [Key]
    public decimal IF_EGYSEG { get; set; }
    public decimal IF_EGYSEGPAR { get; set; }
    public string? MOD_SOR { get; set; }
    public string? TOLT_SOR { get; set; }
    public string? TOLT_SZOV { get; set; }

    public void Configure(EntityTypeBuilder<EGYSPAR> builder)
    {
      // Overrides the single [Key] on IF_EGYSEG so the key is the pair, which means (5, 7) and (5,
      // 8) can both be stored.
      builder.HasKey(e => new { e.IF_EGYSEG, e.IF_EGYSEGPAR });
    }
  }
}
