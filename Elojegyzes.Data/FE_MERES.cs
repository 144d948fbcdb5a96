/*
 * Maps a row keyed by ID_MERES that holds a nullable decimal and a text column side by side, a
 * byte array and a path string; Configure adds nothing.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_MERES : IEntityTypeConfiguration<FE_MERES>
    {
        [Key]
        public decimal ID_MERES { get; set; }
        public decimal? FI_UZEM { get; set; }
        public decimal? FI_MUNKAKOR { get; set; }
        public string NEV { get; set; }
        public decimal? ERTEK_NUM { get; set; }
        public string ERTEK_SZOV { get; set; }
        public string ME { get; set; }
        public string SCAN { get; set; }
        public DateTime? DATUM { get; set; }
        /// <summary>
        /// Loaded by every query that returns the whole entity, so project this column away when
        /// the bytes are not needed.
        /// </summary>
        public byte[] FAJL { get; set; }
        public string FAJL_PATH { get; set; }

        public void Configure(EntityTypeBuilder<FE_MERES> builder)
        {
        }

    }
}
