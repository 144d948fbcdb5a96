/*
 * Maps _FOG_ERZEKENYSEG rows with the string key KOD and the columns MEGNEV and ARCHIV. Nothing is
 * generated, so callers set KOD themselves before saving.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class _FOG_ERZEKENYSEG : IEntityTypeConfiguration<_FOG_ERZEKENYSEG>
    {
        [Key]
        public string KOD { get; set; }
        public string MEGNEV { get; set; }
        public string ARCHIV { get; set; }
        public void Configure(EntityTypeBuilder<_FOG_ERZEKENYSEG> builder)
        {
        }
    }
}
