/*
 * Maps an EF Core entity of three text columns and a decimal key that the database generates, as
 * set up by the class's own Configure.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_COV2_KOHOGES : IEntityTypeConfiguration<EESZT_COV2_KOHOGES>
    { 
        /// <summary>
        /// The attribute is required because the name does not match EF Core's Id or
        /// type-name-plus-Id convention.
        /// </summary>
        [Key]
        public Decimal ID_EESZT_COV2_KOHOGES { get; set; }

        public String KOD { get; set; }

        public String MEGNEVEZES { get; set; }

        public String AKTIV { get; set; }

        public void Configure(EntityTypeBuilder<EESZT_COV2_KOHOGES> builder)
        {
            builder.Property(t => t.ID_EESZT_COV2_KOHOGES).UseIdentityColumn();
        }
    }
}
