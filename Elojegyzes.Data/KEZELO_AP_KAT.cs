/*
 * Maps rows identified by if_kezelo and if_kat, with optional MOD_SOR, TOLT_SOR and TOLT_SZOV
 * text; the empty Configure adds nothing beyond the attributes and EF Core conventions.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;
using System.Reflection.Emit;

namespace Elojegyzes.Data.Entities
{
    public class KEZELO_AP_KAT : IEntityTypeConfiguration<KEZELO_AP_KAT>
    {
        [Key]
        public decimal if_kezelo { get; set; }

        [Key]
        public string if_kat { get; set; } = null!;

        public string? MOD_SOR { get; set; }
        public string? TOLT_SOR { get; set; }
        public string? TOLT_SZOV { get; set; }

        public void Configure(EntityTypeBuilder<KEZELO_AP_KAT> builder)
        {
        }
    }
}
