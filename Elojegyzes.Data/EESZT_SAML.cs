/*
 * Maps rows to an EF Core entity with a database-generated decimal key, a required decimal
 * reference, string columns and one nullable date, all by convention.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public partial class EESZT_SAML : IEntityTypeConfiguration<EESZT_SAML>
    {
        [Key]
        public decimal ID_EESZT_SAML { get; set; }
        public decimal FI_KEZELO { get; set; }
        public string EESZT_USER { get; set; }
        public string EESZT_PASS { get; set; }
        public string EESZT_TOKEN { get; set; }
        /// <summary>
        /// Nullable, so a row may be saved without a time value.
        /// </summary>
        public DateTime? VALID_TIME { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SZOV { get; set; }
        public void Configure(EntityTypeBuilder<EESZT_SAML> builder)
        {
            builder.Property(t => t.ID_EESZT_SAML).UseIdentityColumn();

        }
    }
}
