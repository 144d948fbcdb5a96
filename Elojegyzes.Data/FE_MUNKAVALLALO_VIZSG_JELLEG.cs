/*
 * Maps a row keyed by a decimal ID with a required decimal FI_MUNKAVALLALO, a text FI_KOD and a
 * required GYAKORISAG; Configure is empty.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Elojegyzes.Data.Entities
{
    public class FE_MUNKAVALLALO_VIZSG_JELLEG : IEntityTypeConfiguration<FE_MUNKAVALLALO_VIZSG_JELLEG>
    {
        [Key]
        public decimal ID { get; set; }
        public decimal FI_MUNKAVALLALO { get; set; }
        public string FI_KOD { get; set; }
        /// <summary>
        /// Non-nullable, so a row added without it stores 0 rather than null.
        /// </summary>
        public decimal GYAKORISAG { get; set; }

        public void Configure(EntityTypeBuilder<FE_MUNKAVALLALO_VIZSG_JELLEG> builder)
        {

        }
    }
}
