/*
 * Maps an EF Core entity with text, binary and date columns and a decimal key that the database
 * generates, as set up by the class's own Configure method.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_ATR_GETDATA : IEntityTypeConfiguration<EESZT_ATR_GETDATA>
    { 
        [Key]
        public Decimal ID { get; set; }

        public String KULDENDO { get; set; }

        public String SAML { get; set; }

        /// <summary>
        /// Maps to a binary column, and EF Core detects changes to a byte array by comparing its
        /// contents.
        /// </summary>
        public Byte[] SAML_TICKET { get; set; }

        public String USERID { get; set; }

        public String USERNAME { get; set; }

        public String ORGANIZATIONID { get; set; }

        public String REPRESENTED_USERID { get; set; }

        public String REPRESENTED_USERNAME { get; set; }

        public String SESSIONID { get; set; }

        public String CIMZETT { get; set; }

        /// <summary>
        /// Non-nullable, unlike VALASZ_DATUM. An unset value is sent as DateTime.MinValue, and a
        /// NULL in the column makes reading the row fail.
        /// </summary>
        public DateTime KERES_DATUM { get; set; }

        public String KERES_XML { get; set; }

        public DateTime? VALASZ_DATUM { get; set; }

        public String VALASZ_XML { get; set; }

        public Decimal? FI_HISTORY { get; set; }

        public String TIPUS { get; set; }

        public String UUID { get; set; }

        public String HIBA { get; set; }

        public String ORGANIZATIONUNITID { get; set; }

        public void Configure(EntityTypeBuilder<EESZT_ATR_GETDATA> builder)
        {
            // New rows should leave ID at 0, so EF Core omits it from the INSERT and writes the
            // generated value back after SaveChanges.
            builder.Property(t => t.ID).UseIdentityColumn();
        }
    }
}
