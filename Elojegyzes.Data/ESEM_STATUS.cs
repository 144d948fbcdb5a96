/*
 * Maps a status lookup keyed by the KOD string, with a name and row-tracking text. Configure is
 * empty, so the [Key] attribute and conventions define the mapping.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class ESEM_STATUS : IEntityTypeConfiguration<ESEM_STATUS>
    {
        [Key]
        public string? KOD { get; set; }

        public string? MEGNEV { get; set; }

        public string? MOD_SOR { get; set; }

        public string? TOLT_SOR { get; set; }

        public string? TOLT_SZOV { get; set; }

        public void Configure(EntityTypeBuilder<ESEM_STATUS> builder)
        {
        }
    }
}
