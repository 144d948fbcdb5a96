/*
 * Maps an EF Core entity of three text columns and a decimal identity key configured by the
 * class's own Configure method.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_COV2_KOPETURITES : IEntityTypeConfiguration<EESZT_COV2_KOPETURITES>
    { 
        [Key]
        public Decimal ID_EESZT_COV2_KOPETURITES { get; set; }

        public String KOD { get; set; }

        public String MEGNEVEZES { get; set; }

        public String AKTIV { get; set; }

        public void Configure(EntityTypeBuilder<EESZT_COV2_KOPETURITES> builder)
        {
            // New rows leave the key at 0, so EF Core omits it from the INSERT and reads the
            // generated value back afterwards.
            builder.Property(t => t.ID_EESZT_COV2_KOPETURITES).UseIdentityColumn();
        }
    }
}
