/*
 * Maps an EF Core entity with a database-generated decimal key ID_HALLAS, nullable FI_BETEG and
 * DATUM, and twenty nullable decimal columns. The twenty columns form two parallel groups, J and
 * B, each using the same ten numeric suffixes from 125 to 8000.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_HALLASGORBE : IEntityTypeConfiguration<FE_HALLASGORBE>
    {
        [Key]
        public decimal ID_HALLAS { get; set; }

        public decimal? FI_BETEG { get; set; }

        public DateTime? DATUM { get; set; }

        /// <summary>
        /// Every suffix is a separate property, so code handling all ten must name each one, and an
        /// absent value stays NULL rather than 0.
        /// </summary>
        public decimal? J125 { get; set; }

        public decimal? J250 { get; set; }

        public decimal? J500 { get; set; }

        public decimal? J1000 { get; set; }

        public decimal? J1500 { get; set; }

        public decimal? J2000 { get; set; }

        public decimal? J3000 { get; set; }

        public decimal? J4000 { get; set; }

        public decimal? J6000 { get; set; }

        public decimal? J8000 { get; set; }

        public decimal? B125 { get; set; }

        public decimal? B250 { get; set; }

        public decimal? B500 { get; set; }

        public decimal? B1000 { get; set; }

        public decimal? B1500 { get; set; }

        public decimal? B2000 { get; set; }

        public decimal? B3000 { get; set; }

        public decimal? B4000 { get; set; }

        public decimal? B6000 { get; set; }

        public decimal? B8000 { get; set; }

        public void Configure(EntityTypeBuilder<FE_HALLASGORBE> builder)
        {
            // Identity generation lets inserts leave ID_HALLAS unset.
            builder.Property(t => t.ID_HALLAS).UseIdentityColumn();
        }
    }
}
