/*
 * Entity combining IF_MODUL, IF_JOGPAR, IF_KEZELO and IF_EGYSEG with MOD_SOR and TOLT_SOR text.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
  public class EGYSKEZJOG : IEntityTypeConfiguration<EGYSKEZJOG>
  {
    /// <summary>
    /// Only IF_MODUL is the key, so the model holds one row per IF_MODUL value whatever the other
    /// columns contain.
    /// </summary>
    [Key]
    public string IF_MODUL { get; set; }
    public string? IF_JOGPAR { get; set; }
    public decimal IF_KEZELO { get; set; }
    public decimal IF_EGYSEG { get; set; }
    public string? MOD_SOR { get; set; }
    public string? TOLT_SOR { get; set; }

    public void Configure(EntityTypeBuilder<EGYSKEZJOG> builder)
    {
    }
  }
}
