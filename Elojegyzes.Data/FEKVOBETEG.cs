/*
 * Maps an inpatient record keyed by IF_FEKVOBETEG, holding decimal and code references, a record
 * number, birth weight, expected stay, daily-fee data, row-tracking text and flags. Configure is
 * empty and a decimal key gets no value generation by EF Core convention, so the caller must
 * supply the key on insert. Only FI_KEZELO and MODDATUM are required value types.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;


namespace Elojegyzes.Data.Entities
{
    public class FEKVOBETEG : IEntityTypeConfiguration<FEKVOBETEG>
    {
        [Key]
        public decimal IF_FEKVOBETEG { get; set; }
        /// <summary>
        /// The three neighbour references are nullable decimals, so any of them may be absent.
        /// </summary>
        public decimal? FI_JOBBOLDALI { get; set; }
        public decimal? FI_KOZEPSO { get; set; }
        public decimal? FI_BALOLDALI { get; set; }
        public string FI_FEKVTERKAT { get; set; }
        public string FI_FELVJELLEG { get; set; }
        public string FI_FELVTIPUS { get; set; }
        public string FI_FELVTIPJOG { get; set; }
        public string? FI_BALESETJELZ { get; set; }
        public string FI_FEKTOVSORS { get; set; }
        public decimal? FI_KAPCSOLODO { get; set; }
        public decimal? FI_AGY { get; set; }
        public string TORZSSZAM { get; set; }
        public string KISERTBETEG { get; set; }
        public decimal? FI_ATVEVO { get; set; }
        /// <summary>
        /// Non-nullable, so each record stores an operator value, which is 0 if never set.
        /// </summary>
        public decimal FI_KEZELO { get; set; }
        /// <summary>
        /// Non-nullable, so an unset modification time is saved as DateTime.MinValue instead of
        /// NULL.
        /// </summary>
        public DateTime MODDATUM { get; set; }
        public decimal? SZULSULY { get; set; }
        public string FI_APOLFOK { get; set; }
        /// <summary>
        /// The expected day count and the expected discharge date are stored independently, and
        /// nothing here derives one from the other.
        /// </summary>
        public decimal? VARHATO_NAP { get; set; }
        public DateTime? VARHATO_TAV { get; set; }
        public decimal? FI_KISERET { get; set; }
        public string FI_KOD { get; set; }
        public string FI_NAPIDIJ_JOGKOD { get; set; }
        public string FI_NAPIDIJ_FIZMOD { get; set; }
        public decimal? NAPIDIJ_NAPOK { get; set; }
        public decimal? RTERDIJ { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SOR_UJ { get; set; }
        public string COVID_ERINTETT { get; set; }
        public string AUDIT_JEL { get; set; }

        public void Configure(EntityTypeBuilder<FEKVOBETEG> builder)
        {
        }
    }
}
