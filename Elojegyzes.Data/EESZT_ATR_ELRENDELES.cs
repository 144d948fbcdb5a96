/*
 * Maps EESZT_ATR_ELRENDELES rows with a database-generated decimal key. FI_HISTORY, FI_KEZELO and
 * DATUM are non-nullable, so every insert carries them, as 0 or default(DateTime) if they are left
 * unset.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_ATR_ELRENDELES : IEntityTypeConfiguration<EESZT_ATR_ELRENDELES>
    {
        [Key]
        public decimal ID_EESZT_ATR_ELRENDELES { get; set; }
        public decimal FI_HISTORY { get; set; }
        public decimal FI_KEZELO { get; set; }
        public string ACTIVITY_ID { get; set; }
        public string ACTIVITY_NEV { get; set; }
        public string MEGJEGYZES { get; set; }
        public DateTime DATUM { get; set; }
        public string ATR_ID { get; set; }
        /// <summary>
        /// AKTIV and TORLES_ATR_ID are free strings; this class defines no allowed values for them.
        /// </summary>
        public string AKTIV { get; set; }
        public string TORLES_ATR_ID { get; set; }
        public void Configure(EntityTypeBuilder<EESZT_ATR_ELRENDELES> builder)
        {
            builder.Property(t => t.ID_EESZT_ATR_ELRENDELES).UseIdentityColumn(1, 1);
        }
    }
}
