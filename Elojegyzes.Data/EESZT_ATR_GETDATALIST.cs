/*
 * Maps an EF Core entity of text, binary and date columns whose decimal key the database
 * generates, as set up by the class's own Configure.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_ATR_GETDATALIST : IEntityTypeConfiguration<EESZT_ATR_GETDATALIST>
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

        public String SESSIONID { get; set; }

        public String CIMZETT { get; set; }

        /// <summary>
        /// Required in the model because DateTime cannot be null. VALASZ_DATUM and FI_HISTORY are
        /// nullable and accept rows without a value.
        /// </summary>
        public DateTime KERES_DATUM { get; set; }

        public String KERES_XML { get; set; }

        public DateTime? VALASZ_DATUM { get; set; }

        public String VALASZ_XML { get; set; }

        public Decimal? FI_HISTORY { get; set; }

        public String HIBA { get; set; }

        public String ORGANIZATIONUNITID { get; set; }

        public void Configure(EntityTypeBuilder<EESZT_ATR_GETDATALIST> builder)
        {
            // UseIdentityColumn marks the key as generated on add, so a new entity keeps ID at 0
            // until SaveChanges reads back the database value.
            builder.Property(t => t.ID).UseIdentityColumn();
        }
    }
}
