/*
 * Maps an EF Core entity keyed by ID_ELETMOD, with one required decimal column and nullable text,
 * number and date columns. Configure leaves the mapping to attributes and conventions.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_ELETMOD : IEntityTypeConfiguration<FE_ELETMOD>
    {
        [Key]
        public decimal ID_ELETMOD { get; set; }

        public decimal FI_MUNKAVALLALO { get; set; }

        public string? DOHANY { get; set; }

        public decimal? DOHANYEV { get; set; }

        public decimal? DOHANYOB { get; set; }

        public string? ALKOHOL { get; set; }

        public decimal? ALKOHOLEV { get; set; }

        public string? ALKOHOL_FAJTA { get; set; }

        public decimal? ALKOHOL_MENNY { get; set; }

        public string? SPORT { get; set; }

        public string? ETKEZES { get; set; }

        /// <summary>
        /// IDOSZAK_E and IDOSZAK_V are independent nullable dates, and no check here orders one
        /// before the other.
        /// </summary>
        public DateTime? IDOSZAK_E { get; set; }

        public DateTime? IDOSZAK_V { get; set; }

        public void Configure(EntityTypeBuilder<FE_ELETMOD> builder)
        {
        }
    }
}
