/*
 * Maps an EF Core entity of three text columns and a decimal key that the class's own Configure
 * makes a database-generated identity column.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_COV2_ALTALANOSGYENGESEG : IEntityTypeConfiguration<EESZT_COV2_ALTALANOSGYENGESEG>
    { 
        /// <summary>
        /// The attribute is needed because the name fits neither the Id nor the type-name-plus-Id
        /// key convention.
        /// </summary>
        [Key]
        public Decimal ID_EESZT_COV2_ALTALANOSGYENGESEG { get; set; }

        public String KOD { get; set; }

        public String MEGNEVEZES { get; set; }

        public String AKTIV { get; set; }

        public void Configure(EntityTypeBuilder<EESZT_COV2_ALTALANOSGYENGESEG> builder)
        {
            builder.Property(t => t.ID_EESZT_COV2_ALTALANOSGYENGESEG).UseIdentityColumn();
        }
    }
}
