/*
 * Entity pairing IF_EGYSEG with IF_KARTONPAR, plus MOD_SOR, TOLT_SOR and TOLT_SZOV text.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
  public class EGYSEG_KARTONOZO : IEntityTypeConfiguration<EGYSEG_KARTONOZO>
  {
    [Key]
    public decimal IF_EGYSEG { get; set; }
    public decimal IF_KARTONPAR { get; set; }
    public string? MOD_SOR { get; set; }
    public string? TOLT_SOR { get; set; }
    public string? TOLT_SZOV { get; set; }

    public void Configure(EntityTypeBuilder<EGYSEG_KARTONOZO> builder)
    {
      // The fluent API overrides the single [Key] annotation, so the key is the pair and one
      // IF_EGYSEG may have several IF_KARTONPAR rows.
      builder.HasKey(t => new { t.IF_EGYSEG, t.IF_KARTONPAR });
    }
  }
}
