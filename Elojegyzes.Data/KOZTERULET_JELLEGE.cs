/*
 * Maps Nev and Archiv, both marked [Key]; Configure is empty, so the mapping rests on these
 * attributes and EF Core conventions.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class KOZTERULET_JELLEGE : IEntityTypeConfiguration<KOZTERULET_JELLEGE>
    {

        [Key]
        public string Nev { get; set; } = null!;

        [Key]
        public string? Archiv { get; set; }

        public void Configure(EntityTypeBuilder<KOZTERULET_JELLEGE> builder)
        {
        }
    }
}
