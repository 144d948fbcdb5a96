/*
 * Maps a row keyed by ID_FE_SAP_KOLTSEGHELY with required KULDESID, BEGDA and ENDDA dates and
 * several text columns; Configure adds nothing.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_SAP_KOLTSEGHELY : IEntityTypeConfiguration<FE_SAP_KOLTSEGHELY>
    {
        [Key]
        public decimal ID_FE_SAP_KOLTSEGHELY { get; set; }
        /// <summary>
        /// A non-nullable DateTime: an unset value is sent as DateTime.MinValue, so set all three
        /// dates before saving.
        /// </summary>
        public DateTime KULDESID { get; set; }
        public string KOSTL { get; set; }
        public string LANGU { get; set; }
        public string SSHORT { get; set; }
        public string STEXT { get; set; }
        public DateTime BEGDA { get; set; }
        public DateTime ENDDA { get; set; }
        public string BUKRS { get; set; }

        public void Configure(EntityTypeBuilder<FE_SAP_KOLTSEGHELY> builder)
        {
        }
    }
}
