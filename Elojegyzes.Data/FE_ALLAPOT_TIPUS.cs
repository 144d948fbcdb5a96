/*
 * Maps a state type with a name and a unit. FE_ALLAPOT rows refer to it through FI_ALLAPOT_TIPUS.
 * The caller supplies the decimal key.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;


namespace Elojegyzes.Data.Entities
{
    public class FE_ALLAPOT_TIPUS : IEntityTypeConfiguration<FE_ALLAPOT_TIPUS>
    {
        [Key]
        public decimal ID_ALLAPOT_TIPUS { get; set; }

        public string? NEV { get; set; }

        public string? M_EGYSEG { get; set; }

        public void Configure(EntityTypeBuilder<FE_ALLAPOT_TIPUS> builder)
        {
        }
    }
}
