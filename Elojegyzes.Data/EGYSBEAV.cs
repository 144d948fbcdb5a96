/*
 * Entity keyed by the pair IF_EGYSEG and IF_BEAV, carrying IF_AFA, LATIN, EGYBETU, an optional AR
 * and the MOD_SOR, TOLT_SOR and TOLT_SZOV strings.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class EGYSBEAV : IEntityTypeConfiguration<EGYSBEAV>
  {
        [Key]
        public decimal IF_EGYSEG { get; set; }
        [Key]
        public decimal IF_BEAV { get; set; }
    public string? IF_AFA { get; set; }
    public string? LATIN { get; set; }
    public string? EGYBETU { get; set; }
    public decimal? AR { get; set; }
    public string? MOD_SOR { get; set; }
    public string? TOLT_SOR { get; set; }
    public string? TOLT_SZOV { get; set; }

    public void Configure(EntityTypeBuilder<EGYSBEAV> builder)
    {
            // EF Core can't build a composite key from [Key] annotations alone, so this call sets
            // it. A row is then found only by both values together.
            builder.HasKey(x => new { x.IF_EGYSEG, x.IF_BEAV });
            // One or more primary keys can be specified using the fluent API.
        }
  }
}
