/*
 * Maps a lookup row with a decimal key and three optional text columns, and configures itself so
 * the database generates that key on insert.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_COV2_LEGZESMEGITELES: IEntityTypeConfiguration<EESZT_COV2_LEGZESMEGITELES>
    {
        /// <summary>
        /// [Key] is needed because this property name fits no EF key-naming convention.
        /// </summary>
        [Key]
        public decimal ID_EESZT_COV2_LEGZESMEGITELES { get; set; }
        public string? KOD { get; set; }
        public string? MEGNEVEZES { get; set; }
        public string? AKTIV { get; set; }


        public void Configure(EntityTypeBuilder<EESZT_COV2_LEGZESMEGITELES> builder)
        {
           builder.Property(t => t.ID_EESZT_COV2_LEGZESMEGITELES).UseIdentityColumn();
        }
    }


}
