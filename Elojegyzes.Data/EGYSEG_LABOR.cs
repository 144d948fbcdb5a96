/*
 * Entity linking IF_EGYSEG to an IF_TESTID, with optional SZIN and ALAP values and the MOD_SOR,
 * TOLT_SOR and TOLT_SZOV strings.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
  public class EGYSEG_LABOR : IEntityTypeConfiguration<EGYSEG_LABOR>
  {
    [Key]
    public decimal IF_EGYSEG { get; set; }
    /// <summary>
    /// Not part of the key, so in the EF model each IF_EGYSEG has at most one row and therefore one
    /// IF_TESTID.
    /// </summary>
    public decimal IF_TESTID { get; set; }
    public decimal? SZIN { get; set; }
    public string? ALAP { get; set; }
    public string? MOD_SOR { get; set; }
    public string? TOLT_SOR { get; set; }
    public string? TOLT_SZOV { get; set; }

    public void Configure(EntityTypeBuilder<EGYSEG_LABOR> builder)
    {
    }
  }
}
