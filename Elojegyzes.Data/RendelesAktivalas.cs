using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    /// <summary>
    /// The four date columns are nullable and saved as NULL when unset. DolgozoId and EgysegId are
    /// not nullable and save 0. EgysegId is int here but decimal? in BETEG_ELOJEGYZETTEK and
    /// DefaultSablon, so comparisons need a cast.
    /// </summary>
    public class RendelesAktivalas : IEntityTypeConfiguration<RendelesAktivalas>
    {
        /// <summary>
        /// ID_RA
        /// </summary>
        [Key]
        public int Id { get; set; }

        /// <summary>
        /// VALTAS
        /// </summary>
        public string Valtas { get; set; }

        /// <summary>
        /// DOLGOZO
        /// </summary>
        public int DolgozoId { get; set; }

        /// <summary>
        /// KEZD
        /// </summary>
        public DateTime? Kezd { get; set; }

        /// <summary>
        /// VEGE
        /// </summary>
        public DateTime? Vege { get; set; }

        /// <summary>
        /// FI_KEZELOSZOBA
        /// </summary>
        public int? Fi_kezeloszoba { get; set; }

        /// <summary>
        /// KEZD_ALAP
        /// </summary>
        public DateTime? Kezd_alap { get; set; }

        /// <summary>
        /// VEGE_ALAP
        /// </summary>
        public DateTime? Vege_alap { get; set; }

        /// <summary>
        /// FI_EGYSEG
        /// </summary>
        public int EgysegId { get; set; }

        public void Configure(EntityTypeBuilder<RendelesAktivalas> builder)
        {
            builder.Property(t => t.Id).UseIdentityColumn(1, 1);
        }
    }
}
