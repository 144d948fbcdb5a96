/*
 * Describes an EF Core entity of mostly string columns plus three nullable dates, with a
 * database-generated decimal key; it is partial and configures itself through
 * IEntityTypeConfiguration.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public partial class EESZT_NEAK_NNK_MAP : IEntityTypeConfiguration<EESZT_NEAK_NNK_MAP>
    {
        /// <summary>
        /// Needed because the property name does not match EF Core's Id or &lt;type&gt;Id key
        /// convention, so without it the model would have no primary key.
        /// </summary>
        [Key]
        public decimal ID_EESZT_NEAK_NNK_MAP { get; set; }
        public string MUVELETIKOD { get; set; }
        public DateTime? MEGISMERHETOSEG { get; set; }
        public DateTime? BEJEGYZES { get; set; }
        public DateTime? TORLES { get; set; }
        public string INTEZMENY_ID { get; set; }
        public string NEAK_INTKOD { get; set; }
        public string RENDELES_NEAK_KOD { get; set; }
        public string RENDELES_NEAK_NEV { get; set; }
        public string FINANSZIROZAS_TIPUS_ID { get; set; }
        public string RENDELES_TEL { get; set; }
        public string SZERVEZETI_EGYSEG_ID { get; set; }
        public string SZE_ELLATASI_FORMA_ID { get; set; }
        public void Configure(EntityTypeBuilder<EESZT_NEAK_NNK_MAP> builder)
        {
            builder.Property(t => t.ID_EESZT_NEAK_NNK_MAP).UseIdentityColumn();

        }
    }
}
