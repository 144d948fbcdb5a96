/*
 * Maps an EF Core entity keyed by the decimal ID, with a required FI_SZURO_VIZSG, nullable
 * FI_EXPOZICIO and FI_MUNKAKOR, and twelve nullable string columns H1 to H12. Configure adds
 * nothing.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_EXP_VIZSG : IEntityTypeConfiguration<FE_EXP_VIZSG>
    {
        [Key]
        public decimal ID { get; set; }

        public decimal FI_SZURO_VIZSG { get; set; }

        public decimal? FI_EXPOZICIO { get; set; }

        /// <summary>
        /// H1 through H12 are separate properties rather than a collection, so code handling all of
        /// them must name each one, and a thirteenth would need its own property and column.
        /// </summary>
        public string? H1 { get; set; }

        public string? H2 { get; set; }

        public string? H3 { get; set; }

        public string? H4 { get; set; }

        public string? H5 { get; set; }

        public string? H6 { get; set; }

        public string? H7 { get; set; }

        public string? H8 { get; set; }

        public string? H9 { get; set; }

        public string? H10 { get; set; }

        public string? H11 { get; set; }

        public string? H12 { get; set; }

        public decimal? FI_MUNKAKOR { get; set; }

        public void Configure(EntityTypeBuilder<FE_EXP_VIZSG> builder)
        {
        }
    }
}
