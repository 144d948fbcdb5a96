/*
 * Maps a row keyed by ID_JTIPUS with three text columns; Configure is empty, so its mapping rests
 * only on EF Core conventions and the [Key] attribute.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_JOGSI_TIPUS : IEntityTypeConfiguration<FE_JOGSI_TIPUS>
    {
        [Key]
        public decimal ID_JTIPUS { get; set; }
        public string NEV { get; set; }
        public string ERVENYES { get; set; }
        public string KOD { get; set; }

        public void Configure(EntityTypeBuilder<FE_JOGSI_TIPUS> builder)
        {

        }
    }
}
