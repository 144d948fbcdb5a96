/*
 * Maps one wide row with a decimal key and many scalar columns: strings, nullable decimals and
 * nullable dates. No relationships are configured, so EF Core treats fields prefixed FI_ as plain
 * columns, and any link between this row and other tables has to be kept by the code that writes
 * them. Configure only sets the key as an identity column with seed 1 and step 1. The database
 * therefore assigns ID_PROF on insert, and it should be left at 0 before SaveChanges rather than
 * given an explicit value.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities.Proforma
{
    public class PROF : IEntityTypeConfiguration<PROF>
    {
        /// <summary>
        /// Single-column primary key, so each value is unique across the table.
        /// </summary>
        [Key]
        public decimal ID_PROF { get; set; }

        public string FI_FIZMOD { get; set; }
        public decimal? FI_BETEG { get; set; }
        public decimal? FI_HISTORY { get; set; }
        public decimal? FI_EGYSEG { get; set; }
        public string FI_MODUL { get; set; }
        public string FI_DEVIZA { get; set; }
        public string FI_SZLATIP { get; set; }
        public decimal? FI_PARTNER { get; set; }
        public string ERVENYES { get; set; }
        public string IKTATOTT { get; set; }
        public string PROFTIPUS { get; set; }
        public string BK { get; set; }
        public string EGYEBAZON { get; set; }
        public string PARTNERNEV { get; set; }
        public string IRSZ { get; set; }
        public string PARTNERHELY { get; set; }
        public string PARTNERCIM { get; set; }
        public string ADOSZAM { get; set; }
        /// <summary>
        /// TELJDATUM, FIZHATAR and SZLADATUM are nullable, so null means the date is not set; no
        /// database default is configured for any of them.
        /// </summary>
        public DateTime? TELJDATUM { get; set; }
        public DateTime? FIZHATAR { get; set; }
        public DateTime? SZLADATUM { get; set; }
        public string KULAFAS { get; set; }
        public decimal? KULAFALAP { get; set; }
        public decimal? DEVOSSZEG { get; set; }
        public string MEGJEGYZES { get; set; }
        public decimal? FI_KEZELO { get; set; }
        public DateTime? MODOSITAS { get; set; }
        public string SZLA { get; set; }
        public string MASOLAT { get; set; }
        public string EGYBEAZON { get; set; }
        public string SZLA_SZT { get; set; }
        public string JOGCIM { get; set; }
        public string SZT { get; set; }
        public string FI_VIZIT_JOGCIM { get; set; }
        public string FI_VIZIT_FIZMOD { get; set; }
        public decimal? FI_VIZSKER { get; set; }
        public decimal? FI_ORVOS { get; set; }
        public decimal? FI_AJANLO { get; set; }
        public decimal? FI_GYUJTO { get; set; }
        public string EUKARTYA { get; set; }
        public string EUKARTYA_AZON { get; set; }
        public string GYUJTO { get; set; }
        public decimal? FI_BIZTOSITOK { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SZOV { get; set; }
        /// <summary>
        /// Unlike its neighbours this property is lowercase, and by convention the column name is
        /// taken from the property name as written.
        /// </summary>
        public string profazon { get; set; }
        public decimal? FI_KEDVEZMENY { get; set; }
        public string KEDVEZMENY_NEV { get; set; }
        public decimal? KEDVEZMENY_SZAZALEK { get; set; }
        public string EMAIL { get; set; }
        public string NET_KOD { get; set; }
        public string JELZO_ADAT { get; set; }

        public void Configure(EntityTypeBuilder<PROF> builder)
        {
            builder.Property(t => t.ID_PROF)
                                .UseIdentityColumn(1, 1);
        }
    }
}
