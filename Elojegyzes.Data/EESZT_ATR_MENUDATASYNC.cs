/*
 * Maps an EF Core entity with text, binary and date columns plus a nullable decimal, and
 * configures its own key as a database-generated identity column.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_ATR_MENUDATASYNC : IEntityTypeConfiguration<EESZT_ATR_MENUDATASYNC>
    { 
        [Key]
        public Decimal ID { get; set; }

        public String KULDENDO { get; set; }

        public String SAML { get; set; }

        public Byte[] SAML_TICKET { get; set; }

        public String USERID { get; set; }

        public String USERNAME { get; set; }

        public String ORGANIZATIONID { get; set; }

        public String REPRESENTED_USERID { get; set; }

        public String REPRESENTED_USERNAME { get; set; }

        /// <summary>
        /// Non-nullable, so reading a row with NULL here throws, while VALASZ_DATUM and FI_EGYSEG
        /// accept NULL.
        /// </summary>
        public DateTime KERES_DATUM { get; set; }

        public String KERES_XML { get; set; }

        public DateTime? VALASZ_DATUM { get; set; }

        public String VALASZ_XML { get; set; }

        public String HIBA { get; set; }

        public Decimal? FI_EGYSEG { get; set; }

        public String ORGANIZATIONUNITID { get; set; }

        public void Configure(EntityTypeBuilder<EESZT_ATR_MENUDATASYNC> builder)
        {
            // With the identity setting, an added entity whose ID is 0 gets its value from the
            // database on SaveChanges.
            builder.Property(t => t.ID).UseIdentityColumn();
        }
    }
}
