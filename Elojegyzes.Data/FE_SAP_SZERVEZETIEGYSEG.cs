/*
 * Maps a row keyed by ID_FE_SAP_SZERVEZETIEGYSEG, with a required decimal ORGEH, text columns
 * including BUKRS and three non-nullable dates; Configure adds nothing.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_SAP_SZERVEZETIEGYSEG : IEntityTypeConfiguration<FE_SAP_SZERVEZETIEGYSEG>
    {
        [Key]
        public decimal ID_FE_SAP_SZERVEZETIEGYSEG { get; set; }
        /// <summary>
        /// These DateTime columns are not nullable, so leaving one unset stores DateTime.MinValue
        /// instead of null.
        /// </summary>
        public DateTime KULDESID { get; set; }
        public decimal ORGEH { get; set; }
        public string LANGU { get; set; }
        public string SSHORT { get; set; }
        public string STEXT { get; set; }
        public DateTime BEGDA { get; set; }
        public DateTime ENDDA { get; set; }
        public string BUKRS { get; set; }

        public void Configure(EntityTypeBuilder<FE_SAP_SZERVEZETIEGYSEG> builder)
        {
        }
    }
}
