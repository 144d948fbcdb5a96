/*
 * Maps KEZELOSZOBA rows with optional MEGNEV and ARCHIV text; the empty Configure leaves the
 * mapping to the annotations and EF Core conventions.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class KEZELOSZOBA : IEntityTypeConfiguration<KEZELOSZOBA>
    {
        /// <summary>
        /// By convention, EF Core generates values on insert for a lone int key.
        /// </summary>
        [Key]
        public int ID_KEZELOSZOBA { get; set; }

        /// <summary>
        /// Kezelőszoba nevye
        /// </summary>
        public string? MEGNEV { get; set; }
        public string? ARCHIV { get; set; }

        public void Configure(EntityTypeBuilder<KEZELOSZOBA> builder)
        {
            
        }
    }
}
