/*
 * Maps an EF Core entity of decimal, date and text columns, whose identity key is set up by its
 * own Configure method.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_ATR_MUTET_DEL : IEntityTypeConfiguration<EESZT_ATR_MUTET_DEL>
    { 
        /// <summary>
        /// The attribute is required because this name does not fit EF Core's Id or
        /// type-name-plus-Id key convention.
        /// </summary>
        [Key]
        public Decimal ID_EESZT_ATR_MUTET_DEL { get; set; }

        /// <summary>
        /// FI_HISTORY and FI_MUTET are non-nullable decimals, so they are stored as 0 when unset,
        /// and this class configures no relationship for them.
        /// </summary>
        public Decimal FI_HISTORY { get; set; }

        public Decimal FI_MUTET { get; set; }

        public DateTime? DATUM { get; set; }

        public String NURSINGCYCLEDATAID { get; set; }

        public Decimal? FI_KEZELO { get; set; }

        public String SURGERYID { get; set; }

        public Decimal? ID_FEKVMUT_DELETED { get; set; }

        public void Configure(EntityTypeBuilder<EESZT_ATR_MUTET_DEL> builder)
        {
            builder.Property(t => t.ID_EESZT_ATR_MUTET_DEL).UseIdentityColumn();
        }
    }
}
