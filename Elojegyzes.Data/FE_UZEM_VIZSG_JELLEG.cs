/*
 * Maps rows pairing a required FI_UZEM decimal with FI_KOD text and an optional GYAKORISAG number.
 * Only ID is the key, so the same FI_UZEM and FI_KOD pair may occur in several rows.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class FE_UZEM_VIZSG_JELLEG : IEntityTypeConfiguration<FE_UZEM_VIZSG_JELLEG>
    {
        [Key]
        public decimal ID { get; set; }
        public decimal FI_UZEM { get; set; }
        public string FI_KOD { get; set; }
        public decimal? GYAKORISAG { get; set; }
        public void Configure(EntityTypeBuilder<FE_UZEM_VIZSG_JELLEG> builder)
        {
        }
    }
}
