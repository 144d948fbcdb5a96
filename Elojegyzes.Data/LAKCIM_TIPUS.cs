/*
 * Maps rows keyed by the string ID_LAKCIM_TIPUS with a required MEGNEV and an optional ARCHIV;
 * nothing is generated, so inserts supply the key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class LAKCIM_TIPUS : IEntityTypeConfiguration<LAKCIM_TIPUS>
    {
        [Key]
        public string ID_LAKCIM_TIPUS { get; set; } = null!;
        public string MEGNEV { get; set; } = null!;
        public string? ARCHIV { get; set; }

        public void Configure(EntityTypeBuilder<LAKCIM_TIPUS> builder)
        {
            
        }
    }
}
