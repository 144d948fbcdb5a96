/*
 * Maps rows keyed by ID_TULAJD with a required MEGNEV and an optional ARCHIV; the empty Configure
 * leaves the mapping to annotations and EF Core conventions.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class KEZELOSZOBA_TULAJDONSAGOK : IEntityTypeConfiguration<KEZELOSZOBA_TULAJDONSAGOK>
    {
        [Key]
        public int ID_TULAJD { get; set; }
        /// <summary>
        /// This string is non-nullable, so EF Core maps it as a required column.
        /// </summary>
        public string MEGNEV { get; set; } = null!;
        public string? ARCHIV { get; set; }

        public void Configure(EntityTypeBuilder<KEZELOSZOBA_TULAJDONSAGOK> builder)
        {
         
        }
    }
}
