/*
 * Maps FI_KEZELO and FI_V_TIPUS number pairs under a surrogate Id that the database generates.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class KEZELO_VIZSG_TIPUS_ELOJEGYZ : IEntityTypeConfiguration<KEZELO_VIZSG_TIPUS_ELOJEGYZ>
    {
        [Key]
        public int Id { get; set; }

        /// <summary>
        /// Kezelő szám
        /// </summary>
        public decimal FI_KEZELO { get; set; }
        public decimal FI_V_TIPUS { get; set; }

        public void Configure(EntityTypeBuilder<KEZELO_VIZSG_TIPUS_ELOJEGYZ> builder)
        {
            // This is a SQL Server identity with seed 1 and step 1: the first insert gets Id 1 and
            // the next gets 2, so leave Id at 0 when adding.
            builder.Property(t => t.Id).UseIdentityColumn(1, 1);
        }
    }
}
