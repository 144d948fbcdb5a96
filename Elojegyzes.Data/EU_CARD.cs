/*
 * Maps a card record with the same card, insurer, validity and personal columns as EU_ADATLAP, but
 * linked by an optional decimal reference in FI_BETEG. The class configures only its own identity
 * key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class EU_CARD : IEntityTypeConfiguration<EU_CARD>
    {
        [Key]
        public decimal ID_EUCARD { get; set; }
        /// <summary>
        /// Nullable, and no relationship is configured here, so a card row may have no linked
        /// FI_BETEG value.
        /// </summary>
        public decimal? FI_BETEG { get; set; }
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

        public void Configure(EntityTypeBuilder<EU_CARD> builder)
        {
            // SQL Server generates ID_EUCARD on insert, and EF Core writes the new value back into
            // the entity after saving.
            builder.Property(t => t.ID_EUCARD).UseIdentityColumn();
        }
    }
}
