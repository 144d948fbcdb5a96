/*
 * Entity for ELOJEGYZETTEK rows: a decimal identity key ID_ELOJEGYZETT, optional decimal columns
 * such as FI_RENDIDO, FI_BETEG, FI_ORVOS and FI_VIZSG, and text columns such as TIPUS, MODUL, megj
 * and FORRAS.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class ELOJEGYZETTEK : IEntityTypeConfiguration<ELOJEGYZETTEK>
  {
        [Key]
        public decimal ID_ELOJEGYZETT { get; set; }
    public decimal? FI_RENDIDO { get; set; }
    public decimal? FI_BETEG { get; set; }
    public string? TIPUS { get; set; }
    /// <summary>
    /// An ordinary nullable column: the [Key] on ID_ELOJEGYZETT takes precedence over EF's
    /// convention of using a property named ID as the key.
    /// </summary>
    public decimal? ID { get; set; }
    public string? MODUL { get; set; }
    public string? megj { get; set; }
    public decimal? FI_ORVOS { get; set; }
    public decimal? FI_VIZSG { get; set; }
    public decimal? FI_WEBKEZELO { get; set; }
    public string? BEK_NAPLO { get; set; }
    public string? MOD_SOR { get; set; }
    public string? extra { get; set; }
    public string? idegen { get; set; }
    public string? TOLT_SOR { get; set; }
    public string? FORRAS { get; set; }

    public void Configure(EntityTypeBuilder<ELOJEGYZETTEK> builder)
    {
            // Seed 1 and step 1, so the database numbers rows 1, 2, 3 in insert order and any
            // value set in code is not used.
            builder.Property(t => t.ID_ELOJEGYZETT).UseIdentityColumn(1, 1);
        }
  }
}
