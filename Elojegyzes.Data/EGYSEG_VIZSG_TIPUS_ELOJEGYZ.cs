/*
 * Entity linking an FI_V_TIPUS value to an FI_EGYSEG value under a surrogate int identity key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
  public class EGYSEG_VIZSG_TIPUS_ELOJEGYZ : IEntityTypeConfiguration<EGYSEG_VIZSG_TIPUS_ELOJEGYZ>
  {
    [Key]
    public int ID { get; set; }
    /// <summary>
    /// The pair is not a key, so the model allows the same pair to be stored more than once.
    /// </summary>
    public decimal FI_V_TIPUS { get; set; }
    public decimal FI_EGYSEG { get; set; }

    public void Configure(EntityTypeBuilder<EGYSEG_VIZSG_TIPUS_ELOJEGYZ> builder)
    {
      builder.Property(t => t.ID).UseIdentityColumn(1, 1);
    }
  }
}
