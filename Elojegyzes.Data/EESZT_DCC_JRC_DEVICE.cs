/*
 * Maps one device row with a decimal identity key, several nullable dates, and text columns
 * describing the device. Every column other than the key is nullable. Configure sets only the
 * key's identity generation, so no other constraints are added.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_DCC_JRC_DEVICE : IEntityTypeConfiguration<EESZT_DCC_JRC_DEVICE>
    {
        [Key]
        public decimal ID_EESZT_DCC_JRC_DEVICE { get; set; }
        public string? MUVELETIKOD { get; set; }
        public DateTime? MEGISMERHETOSEG { get; set; }
        public DateTime? BEJEGYZES { get; set; }
        public DateTime? TORLES { get; set; }
        /// <summary>
        /// ID_DEVICE is a text column separate from the numeric key, and nothing here makes it
        /// unique, so duplicate values are accepted.
        /// </summary>
        public string? ID_DEVICE { get; set; }
        public string? COMMERCIAL_NAME { get; set; }
        public string? MANUFACTURER_NAME { get; set; }
        public string? CE_MARKING { get; set; }
        public string? HSC_COMMON_LIST { get; set; }
        public string? TARGETS { get; set; }
        public DateTime? LAST_UPDATED { get; set; }
        public string? RAPID_DIAGNOSTIC { get; set; }
        public string? METHOD { get; set; }
        public string? OGYEI { get; set; }


        /// <summary>
        /// EF writes the database-generated key back into ID_EESZT_DCC_JRC_DEVICE after
        /// SaveChanges.
        /// </summary>
        public void Configure(EntityTypeBuilder<EESZT_DCC_JRC_DEVICE> builder)
        {
           builder.Property(t => t.ID_EESZT_DCC_JRC_DEVICE).UseIdentityColumn();
        }
    }


}
