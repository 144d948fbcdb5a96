/*
 * Maps an EF Core entity keyed by ID_EXP_KAT, with a required decimal SSZ and nullable NEV and
 * ERVENYES strings. Configure adds no mapping.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_EXPOZICIO_KATEGORIA : IEntityTypeConfiguration<FE_EXPOZICIO_KATEGORIA>
    {
        [Key]
        public decimal ID_EXP_KAT { get; set; }

        public string? NEV { get; set; }

        /// <summary>
        /// SSZ is non-nullable, so a new instance stores 0 unless it is set.
        /// </summary>
        public decimal SSZ { get; set; }

        public string? ERVENYES { get; set; }

        public void Configure(EntityTypeBuilder<FE_EXPOZICIO_KATEGORIA> builder)
        {
        }
    }
}
