/*
 * Maps an EF Core entity of text columns and two nullable dates, keyed by a decimal the database
 * generates through the class's own Configure.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_BEUTALO_ALLAPOT : IEntityTypeConfiguration<EESZT_BEUTALO_ALLAPOT>
    { 
        [Key]
        public Decimal ID_EESZT_BEUTALO_ALLAPOT { get; set; }

        public String EESZT_ID { get; set; }

        public String ALLAPOT { get; set; }

        public String ALLAPOT_MEGJEGYZES { get; set; }

        public String MEGJEGYZES { get; set; }

        public String ROGZITETTE { get; set; }

        /// <summary>
        /// Nullable, so these times are null when not set rather than DateTime.MinValue.
        /// </summary>
        public DateTime? ROGZITES_IDEJE { get; set; }

        public DateTime? VALTOZAS_IDEJE { get; set; }

        public void Configure(EntityTypeBuilder<EESZT_BEUTALO_ALLAPOT> builder)
        {
            builder.Property(t => t.ID_EESZT_BEUTALO_ALLAPOT).UseIdentityColumn();
        }
    }
}
