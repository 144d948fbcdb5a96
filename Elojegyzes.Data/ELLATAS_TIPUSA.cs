/*
 * Entity with the same KOD, MEGNEV, ARCHIV, MOD_SOR and TOLT_SOR layout as ELLATAS_HELYE and
 * ELLATAS_OKA.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
  public class ELLATAS_TIPUSA : IEntityTypeConfiguration<ELLATAS_TIPUSA>
  {
    /// <summary>
    /// Being the key, KOD must be set and unique before saving, even though it is declared
    /// nullable.
    /// </summary>
    [Key]
    public string? KOD { get; set; }
    public string? MEGNEV { get; set; }
    public string? ARCHIV { get; set; }
    public string? MOD_SOR { get; set; }
    public string? TOLT_SOR { get; set; }

    public void Configure(EntityTypeBuilder<ELLATAS_TIPUSA> builder)
    {
    }
  }
}
