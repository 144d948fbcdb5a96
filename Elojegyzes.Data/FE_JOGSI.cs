/*
 * Maps an EF Core entity keyed by the decimal ID_JOGSI in which every other column accepts NULL,
 * so a row needs only its key. Configure adds no mapping beyond the attributes.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_JOGSI : IEntityTypeConfiguration<FE_JOGSI>
    {
        [Key]
        public decimal ID_JOGSI { get; set; }

        public decimal? FI_JTIPUS { get; set; }

        public decimal? FI_MUNKAVALLALO { get; set; }

        public string? ENG_SZAMA { get; set; }

        public string? ENG_TIPUS { get; set; }

        public decimal? FI_MUNKAKOR { get; set; }

        public string? ELVART { get; set; }

        /// <summary>
        /// ERVENYESSEGE, MEGSZERZ_DATUM and ROGZ_DATUM are three independent nullable dates, and
        /// nothing here orders them or derives one from another.
        /// </summary>
        public DateTime? ERVENYESSEGE { get; set; }

        public DateTime? MEGSZERZ_DATUM { get; set; }

        public string? FOK { get; set; }

        public string? CSOPORT { get; set; }

        public string? KATEGORIA { get; set; }

        /// <summary>
        /// OSSZEG and EV are stored exactly as given, and this class computes neither.
        /// </summary>
        public decimal? OSSZEG { get; set; }

        public decimal? EV { get; set; }

        public DateTime? ROGZ_DATUM { get; set; }

        public void Configure(EntityTypeBuilder<FE_JOGSI> builder)
        {
        }
    }
}
