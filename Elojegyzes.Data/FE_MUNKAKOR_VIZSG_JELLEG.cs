/*
 * Maps a row keyed by a decimal ID that holds a required FI_MUNKAKOR value beside a text FI_KOD;
 * Configure is empty.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Elojegyzes.Data.Entities
{
    public class FE_MUNKAKOR_VIZSG_JELLEG : IEntityTypeConfiguration<FE_MUNKAKOR_VIZSG_JELLEG>
    {
        [Key]
        public decimal ID { get; set; }
        public decimal FI_MUNKAKOR { get; set; }
        public string FI_KOD { get; set; }
        /// <summary>
        /// Nullable here, unlike GYAKORISAG in FE_MUNKAVALLALO_VIZSG_JELLEG, so a missing value
        /// stays null.
        /// </summary>
        public decimal? GYAKORISAG { get; set; }

        public void Configure(EntityTypeBuilder<FE_MUNKAKOR_VIZSG_JELLEG> builder)
        {

        }
    }
}
