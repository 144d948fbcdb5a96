/*
 * Maps a wide row to an EF Core entity keyed by a database-generated decimal ID; strings, a byte
 * array, nullable decimals and dates map to same-named columns by convention.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public partial class EESZT_PID_IDENTIFYPERSON : IEntityTypeConfiguration<EESZT_PID_IDENTIFYPERSON>
    {
        /// <summary>
        /// The name ID alone would already satisfy EF Core's key convention; the attribute makes
        /// the key explicit.
        /// </summary>
        [Key]
        public decimal ID { get; set; }
        public string KULDENDO { get; set; }
        public string SAML { get; set; }
        /// <summary>
        /// Stored as a binary column; null is allowed because arrays are reference types.
        /// </summary>
        public byte[] SAML_TICKET { get; set; }
        public string USERID { get; set; }
        public string USERNAME { get; set; }
        public string ORGANIZATIONID { get; set; }
        public string REPRESENTED_USERID { get; set; }
        public string REPRESENTED_USERNAME { get; set; }
        public string AZ_KOD { get; set; }
        public string AZONOSITO { get; set; }
        public string KULFOLDI { get; set; }
        public string FIRSTNAME { get; set; }
        public string LASTNAME { get; set; }
        public string TITLE { get; set; }
        public DateTime? BIRTHDATE { get; set; }
        /// <summary>
        /// The only required date here; every other date in this class is nullable and can be saved
        /// empty.
        /// </summary>
        public DateTime KERES_DATUM { get; set; }
        public string KERES_XML { get; set; }
        public DateTime? VALASZ_DATUM { get; set; }
        public string VALASZ_XML { get; set; }
        public decimal? FI_HISTORY { get; set; }
        public string HIBA { get; set; }
        public string ORGANIZATIONUNITID { get; set; }
        public decimal? FI_BETEG { get; set; }
        public void Configure(EntityTypeBuilder<EESZT_PID_IDENTIFYPERSON> builder)
        {
            builder.Property(t => t.ID).UseIdentityColumn();

        }
    }
}
