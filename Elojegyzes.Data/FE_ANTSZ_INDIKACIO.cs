/*
 * Maps an EF Core entity keyed by the decimal ID_INDIKACIO. Its three other columns are nullable
 * strings, and Configure leaves the mapping to attributes and conventions.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_ANTSZ_INDIKACIO : IEntityTypeConfiguration<FE_ANTSZ_INDIKACIO>
    {
        [Key]
        public decimal ID_INDIKACIO { get; set; }

        public string? KOD { get; set; }

        public string? NEV { get; set; }

        public string? ARCHIV { get; set; }

        public void Configure(EntityTypeBuilder<FE_ANTSZ_INDIKACIO> builder)
        {
        }
    }
}
