/*
 * Maps an EF Core entity of three text columns and a decimal key that the database generates, as
 * the class's own Configure sets up.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_COV2_FEJFAJAS : IEntityTypeConfiguration<EESZT_COV2_FEJFAJAS>
    { 
        [Key]
        public Decimal ID_EESZT_COV2_FEJFAJAS { get; set; }

        public String KOD { get; set; }

        public String MEGNEVEZES { get; set; }

        public String AKTIV { get; set; }

        public void Configure(EntityTypeBuilder<EESZT_COV2_FEJFAJAS> builder)
        {
            // New rows keep the key at 0, and EF Core reads the generated value back after
            // SaveChanges.
            builder.Property(t => t.ID_EESZT_COV2_FEJFAJAS).UseIdentityColumn();
        }
    }
}
