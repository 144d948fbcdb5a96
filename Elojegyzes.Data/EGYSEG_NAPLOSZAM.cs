/*
 * Entity holding EVSZAM, NAPLO and TEMASZAM numbers for an IF_EGYSEG. Because IF_EGYSEG is the
 * only key, the model allows just one such row per IF_EGYSEG value.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
  public class EGYSEG_NAPLOSZAM : IEntityTypeConfiguration<EGYSEG_NAPLOSZAM>
  {
    [Key]
    public decimal IF_EGYSEG { get; set; }
    public decimal EVSZAM { get; set; }
    public decimal NAPLO { get; set; }
    public decimal TEMASZAM { get; set; }

    public void Configure(EntityTypeBuilder<EGYSEG_NAPLOSZAM> builder)
    {
    }
  }
}
