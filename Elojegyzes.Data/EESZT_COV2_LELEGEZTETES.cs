/*
 * Maps a lookup row with a decimal key and three optional text columns; Configure makes the key a
 * database-generated identity column.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_COV2_LELEGEZTETES: IEntityTypeConfiguration<EESZT_COV2_LELEGEZTETES>
    {
        [Key]
        public decimal ID_EESZT_COV2_LELEGEZTETES { get; set; }
        public string? KOD { get; set; }
        public string? MEGNEVEZES { get; set; }
        public string? AKTIV { get; set; }


        /// <summary>
        /// Configure only takes effect when the context applies this configuration while building
        /// its model.
        /// </summary>
        public void Configure(EntityTypeBuilder<EESZT_COV2_LELEGEZTETES> builder)
        {
           builder.Property(t => t.ID_EESZT_COV2_LELEGEZTETES).UseIdentityColumn();
        }
    }


}
