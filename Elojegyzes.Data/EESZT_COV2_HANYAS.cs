/*
 * Maps an EF Core entity of three text columns and a decimal identity key configured by the
 * class's own Configure method.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_COV2_HANYAS : IEntityTypeConfiguration<EESZT_COV2_HANYAS>
    { 
        /// <summary>
        /// EF Core convention would not find this key by name, so the attribute marks it.
        /// </summary>
        [Key]
        public Decimal ID_EESZT_COV2_HANYAS { get; set; }

        public String KOD { get; set; }

        public String MEGNEVEZES { get; set; }

        public String AKTIV { get; set; }

        public void Configure(EntityTypeBuilder<EESZT_COV2_HANYAS> builder)
        {
            builder.Property(t => t.ID_EESZT_COV2_HANYAS).UseIdentityColumn();
        }
    }
}
