/*
 * Maps an EF Core entity keyed by the string KOD, followed by three nullable strings. Configure
 * adds no mapping.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_EREDMENY_KOD : IEntityTypeConfiguration<FE_EREDMENY_KOD>
    {
        [Key]
        public string KOD { get; set; } = null!;

        public string? MEGNEV { get; set; }

        public string? ARCHIV { get; set; }

        public string? OSAP_KOD { get; set; }

        public void Configure(EntityTypeBuilder<FE_EREDMENY_KOD> builder)
        {
        }
    }
}
