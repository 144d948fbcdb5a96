/*
 * Maps a row keyed by the ID_ELOMOD string, holding a name, three optional decimal colour
 * channels, a status and row-tracking text. Configure adds nothing, so the [Key] attribute and EF
 * Core conventions alone define the mapping.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class ELO_MOD_EGYEDI : IEntityTypeConfiguration<ELO_MOD_EGYEDI>
    {
        [Key]
        public string ID_ELOMOD { get; set; }
        public string MEGNEVEZES { get; set; }
        public decimal? RED { get; set; }
        public decimal? GREEN { get; set; }
        public decimal? BLUE { get; set; }
        public string STATUS { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }

        public void Configure(EntityTypeBuilder<ELO_MOD_EGYEDI> builder)
        {
        }
    }
}
