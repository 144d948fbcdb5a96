/*
 * Maps an EF Core entity keyed by ID_EXPOZICIO in which every other column accepts NULL, including
 * the byte array PROTOKOLL, which maps to a binary column. Configure adds nothing.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_EXPOZICIO : IEntityTypeConfiguration<FE_EXPOZICIO>
    {
        [Key]
        public decimal ID_EXPOZICIO { get; set; }

        public decimal? FI_EXP_TIPUS { get; set; }

        public decimal? FI_UZEM { get; set; }

        public decimal? FI_MUNKAKOR { get; set; }

        public byte[]? PROTOKOLL { get; set; }

        public decimal? FI_MUNKAVALLALO { get; set; }

        /// <summary>
        /// IDOSZAK_V and IDOSZAK_E are independent nullable dates, with no ordering check between
        /// them.
        /// </summary>
        public DateTime? IDOSZAK_V { get; set; }

        public DateTime? IDOSZAK_E { get; set; }

        public decimal? FI_EXPOZICIO_ALTIPUS { get; set; }

        public void Configure(EntityTypeBuilder<FE_EXPOZICIO> builder)
        {
        }
    }
}
