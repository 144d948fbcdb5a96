/*
 * Entity storing an IF_PARAM and its Egysparam value for an IF_EGYSEG, along with FI_KEZELO,
 * MODDATUM and an hparam string, under a decimal identity ID.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
  public class EGYSPARAM : IEntityTypeConfiguration<EGYSPARAM>
  {
    /// <summary>
    /// Not part of the key, so the model allows several rows with the same IF_EGYSEG and IF_PARAM.
    /// </summary>
    public decimal IF_EGYSEG { get; set; }
    public string? IF_PARAM { get; set; }
    public string Egysparam { get; set; }
    public decimal FI_KEZELO { get; set; }
    public DateTime MODDATUM { get; set; }
    [Key]
    public decimal ID { get; set; }
    public string? hparam { get; set; }

    public void Configure(EntityTypeBuilder<EGYSPARAM> builder)
    {
      builder.Property(t => t.ID).UseIdentityColumn(1, 1);
    }
  }
}
