/*
 * Maps a sector lookup keyed by the ID_AGAZAT string with a name and an archive flag. Configure is
 * empty, so the caller supplies the key.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class FE_AGAZAT : IEntityTypeConfiguration<FE_AGAZAT>
    {
        [Key]
        public string? ID_AGAZAT { get; set; }

        public string? MEGNEV { get; set; }
        public string? ARCHIV { get; set; }

        public void Configure(EntityTypeBuilder<FE_AGAZAT> builder)
        {
        }
    }
}
