/*
 * Maps a declaration lookup keyed by the KOD string, with a name, archive flag, type, report code
 * and row-tracking text. The [Key] attribute and conventions define the mapping.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FEKVO_NYILATKOZAT : IEntityTypeConfiguration<FEKVO_NYILATKOZAT>
    {
        [Key]
        public string KOD { get; set; }

        public string MEGNEV { get; set; }

        public string ARCHIV { get; set; }

        public string TIPUS { get; set; }

        public string JELENTOKOD { get; set; }

        public string MOD_SOR { get; set; }

        public string TOLT_SOR { get; set; }

        public string TOLT_SZOV { get; set; }

        public void Configure(EntityTypeBuilder<FEKVO_NYILATKOZAT> builder)
        {
        }
    }
}
