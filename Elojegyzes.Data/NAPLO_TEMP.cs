/*
 * Maps NAPLO_TEMP rows: optional FI_BETEG, FI_KEZELO and FI_EGYSEG numbers, a STATUS code, a DATUM
 * and MOD_SOR, TOLT_SOR and TOLT_SOR_UJ text, under a database-generated ID_NAPLO.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class NAPLO_TEMP : IEntityTypeConfiguration<NAPLO_TEMP>
    {
        [Key]
        public decimal ID_NAPLO { get; set; }
        public decimal? FI_BETEG { get; set; }
        public decimal? FI_KEZELO { get; set; }

        /// <summary>
        /// Naplobeli műveletek. E:előjegyzés, F:foglaló előjeg., Ei:előjegyzés húzás elvétele, N:nyom.alap
        /// </summary>
        public string? STATUS { get; set; }
        public DateTime? DATUM { get; set; }
        public decimal? FI_EGYSEG { get; set; }
        public string? MOD_SOR { get; set; }
        public string? TOLT_SOR { get; set; }
        public string? TOLT_SOR_UJ { get; set; }

        public void Configure(EntityTypeBuilder<NAPLO_TEMP> builder)
        {
            // Identity seed 1, step 1: leave ID_NAPLO at 0 on new rows so SQL Server assigns 1, 2,
            // 3 and so on.
            builder.Property(t => t.ID_NAPLO).UseIdentityColumn(1, 1);
        }
    }
}
