/*
 * Records ACTION, INFO and ERROR text, an optional KEZELO number and a DATUM in each row, keyed by
 * a database-generated ID.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class LOGTABLE : IEntityTypeConfiguration<LOGTABLE>
    {
        [Key]
        public int ID { get; set; }
        public string? ACTION { get; set; }
        public string? INFO { get; set; }
        public string? ERROR { get; set; }
        public decimal? KEZELO { get; set; }
        /// <summary>
        /// DATUM is not nullable: if it is left unset, DateTime.MinValue is what gets written.
        /// </summary>
        public DateTime DATUM { get; set; }

        public void Configure(EntityTypeBuilder<LOGTABLE> builder)
        {
                builder.Property(t => t.ID).UseIdentityColumn(1, 1);
        }
    }
}
