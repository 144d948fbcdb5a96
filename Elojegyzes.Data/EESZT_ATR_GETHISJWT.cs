/*
 * Maps an EF Core entity with many text columns, three date columns and a byte-array column. Its
 * own Configure makes the decimal key an identity column.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_ATR_GETHISJWT : IEntityTypeConfiguration<EESZT_ATR_GETHISJWT>
    { 
        [Key]
        public Decimal ID { get; set; }

        public String KULDENDO { get; set; }

        public String SAML { get; set; }

        /// <summary>
        /// A byte array maps to a binary column and is compared by content when EF Core detects
        /// changes.
        /// </summary>
        public Byte[] SAML_TICKET { get; set; }

        public String USERID { get; set; }

        public String USERNAME { get; set; }

        public String ORGANIZATIONID { get; set; }

        public String REPRESENTED_USERID { get; set; }

        public String REPRESENTED_USERNAME { get; set; }

        public String PAYLOAD { get; set; }

        public String DATATYPE { get; set; }

        /// <summary>
        /// The only required date here. VALASZ_DATUM and LOGOUT_DATUM are nullable, so rows may
        /// lack them.
        /// </summary>
        public DateTime KERES_DATUM { get; set; }

        public String KERES_XML { get; set; }

        public DateTime? VALASZ_DATUM { get; set; }

        public String VALASZ_XML { get; set; }

        public Decimal? FI_HISTORY { get; set; }

        public String ROLE { get; set; }

        public String HISJWT { get; set; }

        public String ORGANIZATIONUNITID { get; set; }

        public String SESSIONID { get; set; }

        public String HIBA { get; set; }

        public String STATUS { get; set; }

        public String AUD { get; set; }

        public String KOD { get; set; }

        public String LOGOUT { get; set; }

        public DateTime? LOGOUT_DATUM { get; set; }

        public void Configure(EntityTypeBuilder<EESZT_ATR_GETHISJWT> builder)
        {
            // Configure takes effect only when the model builder applies this configuration. After
            // that, the key is left out of inserts and filled from the database after SaveChanges.
            builder.Property(t => t.ID).UseIdentityColumn();
        }
    }
}
