/*
 * Maps an EF Core entity of text columns and one nullable decimal, whose decimal key the database
 * generates through the class's own Configure.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_ATR_URL : IEntityTypeConfiguration<EESZT_ATR_URL>
    { 
        [Key]
        public Decimal ID_EESZT_ATR_URL { get; set; }

        public String KOD { get; set; }

        public String MEGNEVEZES { get; set; }

        public String URL { get; set; }

        /// <summary>
        /// Nullable, so a missing value loads as null rather than 0.
        /// </summary>
        public Decimal? SORREND { get; set; }

        public String AKTIV { get; set; }

        public String AUTOSAVE { get; set; }

        public String MENUBEN { get; set; }

        public void Configure(EntityTypeBuilder<EESZT_ATR_URL> builder)
        {
            builder.Property(t => t.ID_EESZT_ATR_URL).UseIdentityColumn();
        }
    }
}
