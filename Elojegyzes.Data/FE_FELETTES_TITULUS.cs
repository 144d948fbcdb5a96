/*
 * Maps an EF Core entity keyed by the int ID_TITULUS, with nullable MEGNEV and ARCHIV strings. Key
 * value generation is left to EF conventions.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_FELETTES_TITULUS : IEntityTypeConfiguration<FE_FELETTES_TITULUS>
    {
        [Key]
        public int ID_TITULUS { get; set; }

        public string? MEGNEV { get; set; }

        public string? ARCHIV { get; set; }

        public void Configure(EntityTypeBuilder<FE_FELETTES_TITULUS> builder)
        {
        }
    }
}
