/*
 * Maps a row keyed by the string ID_VGZES_MODJA with NEV and ARCHIV text columns; Configure adds
 * nothing, so conventions decide the rest.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_MUNKAKOR_VEGZES_MODJA : IEntityTypeConfiguration<FE_MUNKAKOR_VEGZES_MODJA>
    {
        [Key]
        public string ID_VGZES_MODJA { get; set; }
        public string NEV { get; set; }
        public string ARCHIV { get; set; }
        public void Configure(EntityTypeBuilder<FE_MUNKAKOR_VEGZES_MODJA> builder)
        {
        }
    }
}
