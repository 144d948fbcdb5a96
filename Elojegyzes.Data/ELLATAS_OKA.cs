/*
 * Entity with the same shape as ELLATAS_HELYE: a KOD string key plus MEGNEV, ARCHIV, MOD_SOR and
 * TOLT_SOR.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
  public class ELLATAS_OKA : IEntityTypeConfiguration<ELLATAS_OKA>
  {
    /// <summary>
    /// EF makes key properties required, so the ? does not let KOD be null in a saved row.
    /// </summary>
    [Key]
    public string? KOD { get; set; }
    public string? MEGNEV { get; set; }
    public string? ARCHIV { get; set; }
    public string? MOD_SOR { get; set; }
    public string? TOLT_SOR { get; set; }

    public void Configure(EntityTypeBuilder<ELLATAS_OKA> builder)
    {
    }
  }
}
