/*
 * Maps a row keyed by ID_MUNKAKOR with a required decimal FI_MUNKAADO, text code columns, nullable
 * dates and a binary PROTOKOLL; Configure adds nothing.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_MUNKAKOR : IEntityTypeConfiguration<FE_MUNKAKOR>
    {
        [Key]
        public decimal ID_MUNKAKOR { get; set; }
        public string FI_FEOR { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value is written as 0.
        /// </summary>
        public decimal FI_MUNKAADO { get; set; }
        public string NEV { get; set; }
        public string LEIRAS { get; set; }
        public string FEU_OSZTALY { get; set; }
        public string TEAOR { get; set; }
        public decimal? ALKALMASSAG { get; set; }
        public decimal? FI_UZEM { get; set; }
        public DateTime? ERVENYES_E { get; set; }
        public DateTime? ERVENYES_V { get; set; }
        /// <summary>
        /// Read by every full-entity query; project other columns when this blob is not needed.
        /// </summary>
        public byte[] PROTOKOLL { get; set; }
        public string KATEGORIA { get; set; }
        /// <summary>
        /// These FI_ columns are strings, as are the keys of the FE_MUNKAKOR_* classes, yet no
        /// relationship between them is declared.
        /// </summary>
        public string FI_MUNKAIDO { get; set; }
        public string FI_MUSZAK {  get; set; }
        public string FI_TULORA { get; set; }
        public string FI_PSZICH { get; set; }
        public string FI_VGZES_MODJA { get; set; }
        public string FI_FIZIKAI { get; set; }
        public decimal? SAP_STELL { get; set; }
        public decimal? FI_MUNKAVALLALO { get; set; }
        public string TIPUS { get; set; }
        public string ENG_TIPUS { get; set; }
        public DateTime? VALID_BETAG { get; set; }
        public DateTime? VALID_KILEPES { get; set; }

        public void Configure(EntityTypeBuilder<FE_MUNKAKOR> builder)
        {

        }
    }
}
