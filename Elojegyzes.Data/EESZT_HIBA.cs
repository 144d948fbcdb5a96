/*
 * Maps a row of nullable columns to an EF Core entity with a database-generated key. Codes and TAJ
 * are text, FELV_DAT and TAV_DAT are dates, and SULY, KRONIK_NAP and the two FIN_ values are
 * decimals.
 */
using Elojegyzes.Data;
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_HIBA : IEntityTypeConfiguration<EESZT_HIBA>
    {
        [Key]
        public decimal ID_EESZT_HIBA { get; set; }

        /// <summary>
        /// FI_HISTORY is a nullable number with no relationship declared, so a row can be saved
        /// with it left null.
        /// </summary>
        public decimal? FI_HISTORY { get; set; }

        public string? IDOSZAK { get; set; }

        public string? MEGYE { get; set; }

        public string? INTKOD { get; set; }

        public string? GYFKOD { get; set; }

        public string? SZAKMA { get; set; }

        public string? TSZ { get; set; }

        /// <summary>
        /// TAJ is stored as text, so any leading zeros are kept as written.
        /// </summary>
        public string? TAJ { get; set; }

        public DateTime? FELV_DAT { get; set; }

        public DateTime? TAV_DAT { get; set; }

        public decimal? SULY { get; set; }

        public decimal? KRONIK_NAP { get; set; }

        public string? EGYSEGNEV { get; set; }

        public string? OTH9 { get; set; }

        public string? P_ELL_ID { get; set; }

        public string? TOVABBI { get; set; }

        /// <summary>
        /// Decimal keeps the FIN_ amounts exact in .NET, but this configuration sets no precision
        /// or scale for the columns.
        /// </summary>
        public decimal? FIN_AKT_FT { get; set; }

        public decimal? FIN_KRON_FT { get; set; }

        public void Configure(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<EESZT_HIBA> builder)
        {
            // Identity column starting at 1 and adding 1 per row.
            builder.Property(t => t.ID_EESZT_HIBA).UseIdentityColumn(1, 1);
        }
    }
}
