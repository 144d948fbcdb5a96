/*
 * Entity keyed by a KOD string with MEGNEV, ARCHIV, MOD_SOR and TOLT_SOR strings, shaped like
 * ELLATAS_OKA and ELLATAS_TIPUSA.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
  public class ELLATAS_HELYE : IEntityTypeConfiguration<ELLATAS_HELYE>
  {
    /// <summary>
    /// As a key, KOD is required by EF despite the ?, so a row can't be saved with it null.
    /// </summary>
    [Key]
    public string? KOD { get; set; }
    public string? MEGNEV { get; set; }
    public string? ARCHIV { get; set; }
    public string? MOD_SOR { get; set; }
    public string? TOLT_SOR { get; set; }

    public void Configure(EntityTypeBuilder<ELLATAS_HELYE> builder)
    {
    }
  }
}
