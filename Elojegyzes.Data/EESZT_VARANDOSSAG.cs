/*
 * Maps rows to an EF Core entity with a database-generated decimal key; required decimals and a
 * date sit beside nullable dates, decimals and strings, and no relationship is declared for the
 * FI_ columns.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;


namespace Elojegyzes.Data.Entities
{
    public partial class EESZT_VARANDOSSAG : IEntityTypeConfiguration<EESZT_VARANDOSSAG>
    {
        [Key]
        public decimal ID_EESZT_VARANDOSSAG { get; set; }
        public decimal FI_HISTORY { get; set; }
        /// <summary>
        /// DATUM is required while VALASZ_DATUM and EESZT_TORLES_DATUM may be null, so a row can be
        /// saved with those empty.
        /// </summary>
        public DateTime DATUM { get; set; }
        public DateTime? VALASZ_DATUM { get; set; }
        public decimal TERHESSEGIKOR_HET { get; set; }
        public decimal TERHESSEGIKOR_NAP { get; set; }
        public decimal FI_RIZIKOBESOROLAS { get; set; }
        public string MEGJEGYZES { get; set; }
        public string AKTIV { get; set; }
        public string KULDHETO { get; set; }
        public string EESZT_ID { get; set; }
        public DateTime? EESZT_TORLES_DATUM { get; set; }
        public decimal? VERSION { get; set; }
        public decimal? FI_KEZELO { get; set; }
        public void Configure(EntityTypeBuilder<EESZT_VARANDOSSAG> builder)
        {
            builder.Property(t => t.ID_EESZT_VARANDOSSAG).UseIdentityColumn();
        }
    }
}
