/*
 * Maps a log row that repeats every EU_CARD column and adds the logged card's key, an operator
 * reference, an archive flag and a date. The class configures only its own identity key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class EU_CARD_LOG : IEntityTypeConfiguration<EU_CARD_LOG>
    {
        [Key]
        public decimal ID_EUCARD_LOG { get; set; }
        /// <summary>
        /// Non-nullable, matching the decimal type of EU_CARD.ID_EUCARD. Each log row must
        /// therefore name a card value, though no relationship enforces it here.
        /// </summary>
        public decimal FI_EUCARD { get; set; }
        public decimal? FI_BETEG { get; set; }
        /// <summary>
        /// Also non-nullable, so every log row records an FI_KEZELO value, which stays 0 if never
        /// set.
        /// </summary>
        public decimal FI_KEZELO { get; set; }
        public string ORSZAG { get; set; }
        public string NYOMT_JEL { get; set; }
        public string BIZT_SZAM { get; set; }
        public string BIZT_AZON { get; set; }
        public string KARTYA { get; set; }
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
        public string? ARCHIV { get; set; }
        public DateTime? DATUM { get; set; }

        public void Configure(EntityTypeBuilder<EU_CARD_LOG> builder)
        {
            // The log key is a database identity, so log rows are inserted without choosing an ID.
            builder.Property(t => t.ID_EUCARD_LOG).UseIdentityColumn();
        }
    }
}
