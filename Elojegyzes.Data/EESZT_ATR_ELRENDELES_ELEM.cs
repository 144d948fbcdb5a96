/*
 * Declares an EF Core entity that also configures itself, so the model needs no separate
 * configuration class for it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_ATR_ELRENDELES_ELEM : IEntityTypeConfiguration<EESZT_ATR_ELRENDELES_ELEM>
    { 
        /// <summary>
        /// Convention alone would not find this key, because the name is neither Id nor the type
        /// name plus Id, so the attribute names it.
        /// </summary>
        [Key]
        public Decimal ID_EESZT_ATR_ELRENDELES_ELEM { get; set; }

        public Decimal FI_EESZT_ATR_ELRENDELES { get; set; }

        /// <summary>
        /// Non-nullable, so a NULL in this column makes EF Core throw while reading the row.
        /// </summary>
        public DateTime DATUM { get; set; }

        public String NAPSZAK { get; set; }

        public String STATUS { get; set; }

        public String ATR_ID { get; set; }

        public String TORLES_ATR_ID { get; set; }

        public void Configure(EntityTypeBuilder<EESZT_ATR_ELRENDELES_ELEM> builder)
        {
            builder.Property(t => t.ID_EESZT_ATR_ELRENDELES_ELEM).UseIdentityColumn();
        }
    }
}
