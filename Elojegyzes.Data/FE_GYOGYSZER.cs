/*
 * Maps an EF Core entity keyed by the decimal ID, with a required FI_MUNKAVALLALO and nullable
 * decimal, string and date columns. Configure adds nothing to the mapping.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_GYOGYSZER : IEntityTypeConfiguration<FE_GYOGYSZER>
    {
        [Key]
        public decimal ID { get; set; }

        public decimal? FI_GYOGYSZ { get; set; }

        public decimal FI_MUNKAVALLALO { get; set; }

        public string? LEIRAS { get; set; }

        public decimal? FI_GYTIP { get; set; }

        /// <summary>
        /// FI_KOD is a string, while FI_GYOGYSZ and FI_GYTIP are decimals.
        /// </summary>
        public string? FI_KOD { get; set; }

        /// <summary>
        /// MIKORTOL and MEDDIG are independent nullable dates, with no ordering check.
        /// </summary>
        public DateTime? MIKORTOL { get; set; }

        public DateTime? MEDDIG { get; set; }

        public string? SZOVEG { get; set; }

        public string? TIPUS { get; set; }

        public void Configure(EntityTypeBuilder<FE_GYOGYSZER> builder)
        {
        }
    }
}
