/*
 * Maps a form row holding card, insurer, validity and personal data, tied by optional decimal
 * references to a history row and an examination request. It also carries row-tracking text and
 * three text flags. The class configures only its own identity key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class EU_ADATLAP : IEntityTypeConfiguration<EU_ADATLAP>
    {
        [Key]
        public decimal ID_EU { get; set; }
        /// <summary>
        /// Both references are nullable and no relationship is configured here, so a row can exist
        /// without either link.
        /// </summary>
        public decimal? FI_HISTORY { get; set; }
        public string ORSZAG { get; set; }
        public string NYOMT_JEL { get; set; }
        public string BIZT_SZAM { get; set; }
        public string BIZT_AZON { get; set; }
        public string KARTYA { get; set; }
        /// <summary>
        /// The card expiry and the document validity range are separate optional dates, and nothing
        /// here checks that NYOMT_ERV_TOL precedes NYOMT_ERV_IG.
        /// </summary>
        public DateTime? KARTYA_LEJARAT { get; set; }
        public DateTime? NYOMT_ERV_TOL { get; set; }
        public DateTime? NYOMT_ERV_IG { get; set; }
        public string BIZT_NEVE { get; set; }
        public string BIZT_CIME { get; set; }
        public string CSALADNEV { get; set; }
        public string KERESZTNEV { get; set; }
        public DateTime? SZULDAT { get; set; }
        public string MUN_AZON { get; set; }
        public string TORZSSZAM { get; set; }
        public decimal? FI_VIZSKER { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SZOV { get; set; }
        public string JAVITOBA { get; set; }
        public string JELENTVE { get; set; }
        public string TOROLT { get; set; }

        public void Configure(EntityTypeBuilder<EU_ADATLAP> builder)
        {
            // SQL Server assigns ID_EU on insert, so callers leave it unset and read it back after
            // saving.
            builder.Property(t => t.ID_EU).UseIdentityColumn();
        }
    }
}
