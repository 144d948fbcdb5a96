/*
 * Maps an EF Core entity keyed by the string KOD. KOD is initialised with null! only to satisfy
 * the compiler, so a real value must be set before saving.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_GY_IDO : IEntityTypeConfiguration<FE_GY_IDO>
    {
        [Key]
        public string KOD { get; set; } = null!;

        public string? MEGNEV { get; set; }

        public string? ARCHIV { get; set; }

        public void Configure(EntityTypeBuilder<FE_GY_IDO> builder)
        {
        }
    }
}
