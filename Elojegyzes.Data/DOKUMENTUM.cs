/*
 * Entity Framework Core entity for DOKUMENTUM rows, with a key that SQL Server assigns, byte-array
 * and string content columns, and tracking columns. The class serves as its own
 * IEntityTypeConfiguration, so Configure takes effect only when a model builder applies it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class DOKUMENTUM : IEntityTypeConfiguration<DOKUMENTUM>
    {
        [Key]
        public decimal ID_DOKUMENTUM { get; set; }
        public string DOKUTIPUS { get; set; }
        public decimal TABLAID { get; set; }
        public byte[] SZOVEG { get; set; }
        public decimal FI_KEZELO { get; set; }
        /// <summary>
        /// Non-nullable, so a row whose MODDATUM is never set is saved with default(DateTime), not
        /// NULL.
        /// </summary>
        public DateTime MODDATUM { get; set; }
        public string speci { get; set; }
        public byte[] szoveg_rtf { get; set; }
        public string DOC_TIPUS { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SZOV { get; set; }
        /// <summary>
        /// SPID and LOGIN_TIME are nullable, so a row may leave both empty.
        /// </summary>
        public Nullable<decimal> SPID { get; set; }
        public Nullable<DateTime> LOGIN_TIME { get; set; }
        public string JEL { get; set; }
        public string LEIRAS_TEXT { get; set; }
        public byte[] PDF { get; set; }
        public string COMPUTER_NAME { get; set; }
        public Nullable<decimal> LOCK_KEZELO { get; set; }
        public byte[] SZOVEG_NEW { get; set; }
        public string TIPUS { get; set; }
        public string CRYPT { get; set; }
        public void Configure(EntityTypeBuilder<DOKUMENTUM> builder)
        {
            // Identity with seed 1 and step 1: leave ID_DOKUMENTUM at 0 on insert, and EF Core
            // reads the generated value back after SaveChanges.
            builder.Property(t => t.ID_DOKUMENTUM).UseIdentityColumn(1, 1);
        }
    }
}
