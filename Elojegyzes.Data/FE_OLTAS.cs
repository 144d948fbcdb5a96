/*
 * Maps a row keyed by ID_OLTAS with only nullable columns: several decimal references, short text
 * fields and four dates; Configure adds nothing.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_OLTAS : IEntityTypeConfiguration<FE_OLTAS>
    {
        [Key]
        public decimal ID_OLTAS { get; set; }
        /// <summary>
        /// None of these FI_ columns has a declared relationship, so any value, including one that
        /// names no row, passes EF unchecked.
        /// </summary>
        public decimal? FI_OLTAS_TIPUS { get; set; }
        public decimal? FI_MUNKAKOR { get; set; }
        public decimal? FI_UZEM { get; set; }
        public decimal? FI_MUNKAVALLALO { get; set; }
        public string INDIKATIV { get; set; }
        public decimal? FI_INDIKACIO { get; set; }
        public string TERKAT { get; set; }
        public string GYSZ { get; set; }
        public DateTime? IDOSZAK_E { get; set; }
        public DateTime? IDOSZAK_V { get; set; }
        public DateTime? DATUM { get; set; }
        public DateTime? KOVETKEZO { get; set; }

        public void Configure(EntityTypeBuilder<FE_OLTAS> builder)
        {
        }

    }
}
