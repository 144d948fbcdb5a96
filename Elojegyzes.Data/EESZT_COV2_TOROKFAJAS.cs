/*
 * Maps a lookup row with a decimal key and three optional text columns; its own Configure makes
 * the key database-generated.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_COV2_TOROKFAJAS: IEntityTypeConfiguration<EESZT_COV2_TOROKFAJAS>
    {
        [Key]
        public decimal ID_EESZT_COV2_TOROKFAJAS { get; set; }
        public string? KOD { get; set; }
        public string? MEGNEVEZES { get; set; }
        public string? AKTIV { get; set; }


        /// <summary>
        /// Configure only runs if the context applies this configuration while building its model.
        /// </summary>
        public void Configure(EntityTypeBuilder<EESZT_COV2_TOROKFAJAS> builder)
        {
           builder.Property(t => t.ID_EESZT_COV2_TOROKFAJAS).UseIdentityColumn();
        }
    }


}
