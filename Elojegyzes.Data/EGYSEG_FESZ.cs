/*
 * Entity with two decimal columns, IF_FESZ and IF_EGYSEG, both marked [Key]. A row records only
 * that pairing, and Configure adds nothing to it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
  public class EGYSEG_FESZ : IEntityTypeConfiguration<EGYSEG_FESZ>
  {
    [Key]
    public decimal IF_FESZ { get; set; }
    [Key]
    public decimal IF_EGYSEG { get; set; }

    public void Configure(EntityTypeBuilder<EGYSEG_FESZ> builder)
    {
    }
  }
}
