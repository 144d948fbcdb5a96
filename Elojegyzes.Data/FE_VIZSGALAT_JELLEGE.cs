/*
 * Maps rows linking a required FI_VIZSGALAT decimal to FI_KOD text under their own ID key, so one
 * FI_VIZSGALAT value may have several rows. No foreign key is configured.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class FE_VIZSGALAT_JELLEGE : IEntityTypeConfiguration<FE_VIZSGALAT_JELLEGE>
    {
        [Key]
        public decimal ID { get; set; }
        public decimal FI_VIZSGALAT { get; set; }
        public string FI_KOD { get; set; }
        public void Configure(EntityTypeBuilder<FE_VIZSGALAT_JELLEGE> builder)
        {
        }
    }
}
