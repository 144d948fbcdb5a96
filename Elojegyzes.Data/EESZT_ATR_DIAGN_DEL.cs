/*
 * Entity for EESZT_ATR_DIAGN_DEL rows, keyed by ID_EESZT_ATR_MUTET_DEL, which SQL Server
 * generates. FI_HISTORY is the only required reference, while FI_BNO, DATUM, FI_KEZELO and
 * ID_DIAGNOZIS_DELETED are nullable.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_ATR_DIAGN_DEL : IEntityTypeConfiguration<EESZT_ATR_DIAGN_DEL>
    {
        [Key]
        public decimal ID_EESZT_ATR_MUTET_DEL { get; set; }
        public decimal FI_HISTORY { get; set; }
        public Nullable<decimal> FI_BNO { get; set; }
        public Nullable<DateTime> DATUM { get; set; }
        public string NURSINGCYCLEDATAID { get; set; }
        public Nullable<decimal> FI_KEZELO { get; set; }
        /// <summary>
        /// ID_DIAGNOZIS_DELETED is an ordinary nullable column, not the key of this row.
        /// </summary>
        public Nullable<decimal> ID_DIAGNOZIS_DELETED { get; set; }
        public string DIAGNOZISID { get; set; }
        public void Configure(EntityTypeBuilder<EESZT_ATR_DIAGN_DEL> builder)
        {
            builder.Property(t => t.ID_EESZT_ATR_MUTET_DEL).UseIdentityColumn(1, 1);
        }
    }
}
