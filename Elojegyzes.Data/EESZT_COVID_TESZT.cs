/*
 * Maps one test record row with a decimal identity key, nullable decimal references such as
 * FI_BETEG and FI_KEZELO, dates, and text columns. Every column except the key is nullable, so a
 * row can be inserted with only the generated key set.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_COVID_TESZT : IEntityTypeConfiguration<EESZT_COVID_TESZT>
    {
        [Key]
        public decimal ID_EESZT_COVID_TESZT { get; set; }
        /// <summary>
        /// These FI_ values carry no declared relationship, so EF stores them as plain numbers and
        /// does not check that they match any row.
        /// </summary>
        public decimal? FI_HISTORY { get; set; }
        public decimal? FI_KEZELO { get; set; }
        public decimal? FI_EGYSEG { get; set; }
        public decimal? FI_BETEG { get; set; }
        public decimal? FI_COVID_TESZT_GYARTO { get; set; }
        public decimal? FI_OSZIR_LELET { get; set; }
        public DateTime? DATUM { get; set; }
        public string? TESZT_TIPUS { get; set; }
        public string? EREDMENY { get; set; }
        public DateTime? ELLATAS_KEZDETE { get; set; }
        public DateTime? ELLATAS_VEGE { get; set; }
        public string? AKTIV { get; set; }
        public string? KULDHETO { get; set; }
        public string? EESZTID { get; set; }
        public DateTime? KULDVE { get; set; }
        public string? EHR_ID_STRU { get; set; }
        public string? EHR_ID_PDF { get; set; }


        /// <summary>
        /// Configure marks the key as database-generated, so it should stay 0 on insert.
        /// </summary>
        public void Configure(EntityTypeBuilder<EESZT_COVID_TESZT> builder)
        {
           builder.Property(t => t.ID_EESZT_COVID_TESZT).UseIdentityColumn();
        }
    }


}
