/*
 * Maps code-keyed rows: the string KOD is the key, MEGNEV is required and ARCHIV is optional;
 * Configure adds nothing to the conventions.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class KEZELOTIP : IEntityTypeConfiguration<KEZELOTIP>
    {
        /// <summary>
        /// A string key is not generated, so every insert must supply KOD.
        /// </summary>
        [Key]
        public string KOD { get; set; } = null!;
        public string MEGNEV { get; set; } = null!;
        public string? ARCHIV { get; set; }

        public void Configure(EntityTypeBuilder<KEZELOTIP> builder)
        {
            
        }
    }
}
