/*
 * Maps an EF Core entity keyed by ID_EXP_TIPUS, with required decimal columns FI_EXP_KAT and SSZ
 * and four nullable strings. The mapping comes only from attributes and conventions.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_EXPOZICIO_TIPUS : IEntityTypeConfiguration<FE_EXPOZICIO_TIPUS>
    {
        [Key]
        public decimal ID_EXP_TIPUS { get; set; }

        /// <summary>
        /// FI_EXP_KAT has the same type as the FE_EXPOZICIO_KATEGORIA key, but no navigation
        /// property declares a relationship here.
        /// </summary>
        public decimal FI_EXP_KAT { get; set; }

        public string? NEV { get; set; }
        
        public decimal SSZ { get; set; }

        public string? ERVENYES { get; set; }

        public string? KIBONTAS { get; set; }

        public string? KOD { get; set; }

        public void Configure(EntityTypeBuilder<FE_EXPOZICIO_TIPUS> builder)
        {
        }
    }
}
