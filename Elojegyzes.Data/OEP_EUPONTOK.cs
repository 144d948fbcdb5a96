/*
 * Maps OEP_EUPONTOK rows under a database-generated ID_EUPONTOK; every other column is nullable,
 * covering codes, text, flags, MOD_SOR, TOLT_SOR and TOLT_SZOV text, and several dates.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class OEP_EUPONTOK : IEntityTypeConfiguration<OEP_EUPONTOK>
    {
        [Key]
        public decimal ID_EUPONTOK { get; set; }
        /// <summary>
        /// This nullable ID is separate from the key ID_EUPONTOK and is neither a key nor
        /// generated.
        /// </summary>
        public decimal? ID { get; set; }
        public string? EUTIP { get; set; }
        public decimal? KODSZAM { get; set; }
        public string? PERJEL { get; set; }
        public string? LEIRAS { get; set; }
        public decimal? JAVASLATRA { get; set; }
        public decimal? JIDOKORLAT { get; set; }

        /// <summary>
        /// I aktív vagy N inaktív
        /// </summary>
        public string? AKTIV { get; set; }
        public decimal? FELIRORV { get; set; }
        public string? FELIRAS { get; set; }
        public string? MOD_SOR { get; set; }
        public string? TOLT_SOR { get; set; }
        public string? TOLT_SZOV { get; set; }
        public decimal? KIHIRDETES_ID { get; set; }
        /// <summary>
        /// These are DateTime? columns, so an unset value is stored as NULL rather than
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? BEJEGYZES_DT { get; set; }
        public DateTime? TORLES_DT { get; set; }
        public string? MUVELETI_KOD { get; set; }
        public DateTime? MEGISMERHETOSEG { get; set; }
        public string? ERV_ { get; set; }
        public string? INDI_ID { get; set; }

        public void Configure(EntityTypeBuilder<OEP_EUPONTOK> builder)
        {
            // Identity seed 1, step 1: inserts leave ID_EUPONTOK at 0 and get 1, 2, 3 from the
            // database.
            builder.Property(t => t.ID_EUPONTOK).UseIdentityColumn(1, 1);
        }
    }
}
