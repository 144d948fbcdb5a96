/*
 * Holds DocumentMobil rows: an int Id generated by the database, the int references FI_BETEG and
 * FI_KEZELO, text columns and a DATUM timestamp.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class DocumentMobil : IEntityTypeConfiguration<DocumentMobil>
    {
        [Key]
        public int Id { get; set; }
        public int FI_BETEG { get; set; }
        public int FI_KEZELO { get; set; }
        public string SZOVEG { get; set; }
        public string SZOVEG_ELMONDOTT { get; set; }
        /// <summary>
        /// Non-nullable, so an unset DATUM is stored as default(DateTime).
        /// </summary>
        public DateTime DATUM { get; set; }
        public string Nyugta { get; set; }
        public void Configure(EntityTypeBuilder<DocumentMobil> builder)
        {
            // Leave Id at 0 when adding; the identity column fills it.
            builder.Property(t => t.Id).UseIdentityColumn(1, 1);
        }
    }
}
