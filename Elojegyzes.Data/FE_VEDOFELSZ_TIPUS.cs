/*
 * Maps a table with a decimal key and two text columns, NEV and ERVENYES. Configure adds nothing,
 * so no value generation is configured here for the key.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class FE_VEDOFELSZ_TIPUS : IEntityTypeConfiguration<FE_VEDOFELSZ_TIPUS>
    {
        [Key]
        public decimal ID_VED_FELSZ_TIP { get; set; }
        public string NEV { get; set; }
        public string ERVENYES { get; set; }
        public void Configure(EntityTypeBuilder<FE_VEDOFELSZ_TIPUS> builder)
        {
        }
    }
}
