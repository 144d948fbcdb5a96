/*
 * Maps a row keyed by ID_FE_KOLTSEGHELY in which every column but the key is nullable; Configure
 * adds nothing.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_KOLTSEGHELY : IEntityTypeConfiguration<FE_KOLTSEGHELY>
    {
        [Key]
        public decimal ID_FE_KOLTSEGHELY { get; set; }
        /// <summary>
        /// Nullable and tied to no other entity in the model, so EF passes null or any number
        /// through unchecked.
        /// </summary>
        public decimal? FI_MUNKAADO { get; set; }
        public string NEV { get; set; }
        public DateTime? ERVENYES_E { get; set; }
        public DateTime? ERVENYES_V { get; set; }
        public string SAP_KOSTL { get; set; }

        public void Configure(EntityTypeBuilder<FE_KOLTSEGHELY> builder)
        {
        }
    }
}
