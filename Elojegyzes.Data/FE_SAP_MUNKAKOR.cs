/*
 * Maps a row keyed by ID_FE_SAP_MUNKAKOR with a required decimal STELL, a text ORGEH_ID, further
 * text fields and three required dates; Configure is empty.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_SAP_MUNKAKOR : IEntityTypeConfiguration<FE_SAP_MUNKAKOR>
    {
        [Key]
        public decimal ID_FE_SAP_MUNKAKOR { get; set; }
        public DateTime KULDESID { get; set; }
        /// <summary>
        /// A decimal like FE_MUNKAKOR.SAP_STELL, but non-nullable, so an unset value stores 0.
        /// </summary>
        public decimal STELL { get; set; }
        public string ORGEH_ID { get; set; }
        public string LANGU { get; set; }
        public string SSHORT { get; set; }
        public string STEXT { get; set; }
        public DateTime BEGDA { get; set; }
        public DateTime ENDDA { get; set; }

        public void Configure(EntityTypeBuilder<FE_SAP_MUNKAKOR> builder)
        {
        }
    }
}
