/*
 * Maps rows that pair an FI_SZAKVIZSGA string with an FI_KEZELO number, both marked [Key], plus
 * optional MOD_SOR, TOLT_SOR and TOLT_SZOV text; Configure is empty.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class KEZELO_SZAK : IEntityTypeConfiguration<KEZELO_SZAK>
    {
        [Key]
        public string FI_SZAKVIZSGA { get; set; } = null!;

        [Key]
        public decimal FI_KEZELO { get; set; }

        public string? MOD_SOR { get; set; }
        public string? TOLT_SOR { get; set; }
        public string? TOLT_SZOV { get; set; }

        public void Configure(EntityTypeBuilder<KEZELO_SZAK> builder)
        {

        }
    }
}
