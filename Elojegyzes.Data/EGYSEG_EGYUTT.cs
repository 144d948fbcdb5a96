/*
 * Entity whose rows pair an FI_EGYSEG value with an FI_EGYSEG_EGYUTT value, plus MOD_SOR, TOLT_SOR
 * and TOLT_SZOV text.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
  public class EGYSEG_EGYUTT : IEntityTypeConfiguration<EGYSEG_EGYUTT>
  {
    public decimal FI_EGYSEG { get; set; }
    public decimal FI_EGYSEG_EGYUTT { get; set; }
    public string? MOD_SOR { get; set; }
    public string? TOLT_SOR { get; set; }
    public string? TOLT_SZOV { get; set; }

    public void Configure(EntityTypeBuilder<EGYSEG_EGYUTT> builder)
    {
      // The ordered pair is the key, so (1, 2) and (2, 1) are different rows, but the same pair
      // can be stored only once.
      builder.HasKey(t => new { t.FI_EGYSEG, t.FI_EGYSEG_EGYUTT });
    }
  }
}
