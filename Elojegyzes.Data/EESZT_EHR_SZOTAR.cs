/*
 * Entity for lookup rows with CODE, DISPLAY, SYSTEM and GROUPNAME text, whose Configure gives the
 * int key ID_EESZT_EHR_SZOTAR a database identity.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
  public class EESZT_EHR_SZOTAR : IEntityTypeConfiguration<EESZT_EHR_SZOTAR>
  {
    [Key]
    public int ID_EESZT_EHR_SZOTAR { get; set; }

    public string? CODE { get; set; }
    public string? DISPLAY { get; set; }
    public string? SYSTEM { get; set; }
    public string? GROUPNAME { get; set; }

    public void Configure(EntityTypeBuilder<EESZT_EHR_SZOTAR> builder)
    {
      // Seed 1 and step 1: the first inserted row gets 1 and the next gets 2.
      builder.Property(t => t.ID_EESZT_EHR_SZOTAR).UseIdentityColumn(1, 1);
    }
  }
}
