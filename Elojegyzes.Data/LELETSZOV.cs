using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    /// <summary>
    /// FI_VIZSKER is a non-nullable decimal, so a row saved without it holds 0; the text payloads
    /// may all be null.
    /// </summary>
    public class LELETSZOV : IEntityTypeConfiguration<LELETSZOV>
    {
        [Key]
        public decimal ID_LELETSZOV { get; set; }

        /// <summary>
        /// Viziskereso FK
        /// </summary>
        public decimal FI_VIZSKER { get; set; }

        /// <summary>
        /// A megjelenített szöveg
        /// </summary>
        public byte[]? SZOVEG { get; set; }
        public string? MOD_SOR { get; set; }
        public string? TOLT_SOR { get; set; }
        public string? TOLT_SZOV { get; set; }

        /// <summary>
        /// formázott lelet szöveg
        /// </summary>
        public string? szoveg_rtf { get; set; }
        public byte[]? SZOVEG_NEW { get; set; }

        /// <summary>
        /// A szöveg típusa: N:normál, L:levélszöveg, S:szakvélemény, E:egyéb
        /// </summary>
        public string? TIPUS { get; set; }
        public string? CRYPT { get; set; }

        public void Configure(EntityTypeBuilder<LELETSZOV> builder)
        {

            // Explicit since decimal keys get no generated value by convention; leave ID_LELETSZOV
            // at 0 on insert.
            builder.Property(t => t.ID_LELETSZOV).UseIdentityColumn(1, 1);
        }
    }
}
