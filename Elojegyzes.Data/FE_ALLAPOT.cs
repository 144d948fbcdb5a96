/*
 * Maps a state measurement with an optional type reference, a decimal value, a description, a date
 * and a validity date.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class FE_ALLAPOT : IEntityTypeConfiguration<FE_ALLAPOT>
    {
        [Key]
        public decimal ID_ALLAPOT { get; set; }

        /// <summary>
        /// Nullable decimal matching the FE_ALLAPOT_TIPUS key type, so a measurement may have no
        /// type.
        /// </summary>
        public decimal? FI_ALLAPOT_TIPUS { get; set; }

        public decimal? ERTEK { get; set; }

        public string LEIRAS { get; set; }

        public DateTime? DATUM { get; set; }

        public DateTime? ERVENYES { get; set; }

        public void Configure(EntityTypeBuilder<FE_ALLAPOT> builder)
        {
        }
    }
}
