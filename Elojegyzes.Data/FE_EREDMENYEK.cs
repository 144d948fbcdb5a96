/*
 * Maps an EF Core entity keyed by ID_FE_EREDMENYEK in which every other column accepts NULL.
 * Decimal and string value columns sit side by side in one row.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_EREDMENYEK : IEntityTypeConfiguration<FE_EREDMENYEK>
    {
        [Key]
        public decimal ID_FE_EREDMENYEK { get; set; }

        public decimal? FI_HISTORY { get; set; }

        public decimal? FI_EGYEDI { get; set; }

        /// <summary>
        /// N_ERTEK1, N_ERTEK2 and T_ERTEK are all nullable, so a row can carry any mix of them,
        /// including none.
        /// </summary>
        public decimal? N_ERTEK1 { get; set; }

        public decimal? N_ERTEK2 { get; set; }

        public string? T_ERTEK { get; set; }

        public string? MERTEKEGYS { get; set; }

        public decimal? ALSO { get; set; }

        public decimal? FELSO { get; set; }

        public string? TIPUS { get; set; }

        public string? MASOLT { get; set; }

        public void Configure(EntityTypeBuilder<FE_EREDMENYEK> builder)
        {
        }
    }
}
