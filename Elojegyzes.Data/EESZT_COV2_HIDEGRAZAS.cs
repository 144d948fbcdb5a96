/*
 * Maps an EF Core entity of three text columns and a decimal key whose value the database
 * generates, through the class's own Configure.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_COV2_HIDEGRAZAS : IEntityTypeConfiguration<EESZT_COV2_HIDEGRAZAS>
    { 
        /// <summary>
        /// The name fits no EF Core key convention, so the attribute is what makes this the key.
        /// </summary>
        [Key]
        public Decimal ID_EESZT_COV2_HIDEGRAZAS { get; set; }

        public String KOD { get; set; }

        public String MEGNEVEZES { get; set; }

        public String AKTIV { get; set; }

        public void Configure(EntityTypeBuilder<EESZT_COV2_HIDEGRAZAS> builder)
        {
            builder.Property(t => t.ID_EESZT_COV2_HIDEGRAZAS).UseIdentityColumn();
        }
    }
}
