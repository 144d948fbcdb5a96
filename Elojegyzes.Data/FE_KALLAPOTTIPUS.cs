/*
 * Maps a row keyed by ID_KALLAPOTTIPUS whose other columns are all nullable; the empty Configure
 * leaves the mapping to conventions and [Key].
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_KALLAPOTTIPUS : IEntityTypeConfiguration<FE_KALLAPOTTIPUS>
    {
        [Key]
        public decimal ID_KALLAPOTTIPUS { get; set; }
        public decimal? FI_ALLAPOT_TIPUS { get; set; }
        public decimal? FI_MUNKAKOR { get; set; }
        public decimal? FI_UZEM { get; set; }
        /// <summary>
        /// Both are nullable, and nothing in the model relates IDOSZAK_E to IDOSZAK_V.
        /// </summary>
        public DateTime? IDOSZAK_E { get; set; }
        public DateTime? IDOSZAK_V { get; set; }
        public void Configure(EntityTypeBuilder<FE_KALLAPOTTIPUS> builder)
        {
        }
    }
}
