/*
 * Maps an EF Core entity keyed by ID_EXPOZICIO_ALTIPUS in which FI_EXP_TIPUS is required and KOD,
 * MEGNEV and ARCHIV accept NULL. No navigation property declares a relationship.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_EXPOZICIO_ALTIPUS : IEntityTypeConfiguration<FE_EXPOZICIO_ALTIPUS>
    {
        [Key]
        public decimal ID_EXPOZICIO_ALTIPUS { get; set; }

        /// <summary>
        /// KOD is not part of the key and no unique index is set here, so this mapping does not
        /// prevent duplicates.
        /// </summary>
        public string? KOD { get; set; }

        public decimal FI_EXP_TIPUS { get; set; }

        public string? MEGNEV { get; set; }

        public string? ARCHIV { get; set; }

        public void Configure(EntityTypeBuilder<FE_EXPOZICIO_ALTIPUS> builder)
        {
        }
    }
}
