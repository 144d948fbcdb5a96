/*
 * Maps an EF Core entity with a database-generated decimal key ID_FE_ELOZO, one required decimal
 * column, and nullable text and date columns.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_ELOZO_DATAOK : IEntityTypeConfiguration<FE_ELOZO_DATAOK>
    {
        [Key]
        public decimal ID_FE_ELOZO { get; set; }

        public decimal FI_MUNKAVALLALO { get; set; }

        public string? CEG { get; set; }

        public string? TELEP { get; set; }

        public string? UZEM { get; set; }

        public string? MUNKAKOR { get; set; }

        /// <summary>
        /// KEZD and VEGE are separate nullable dates, and nothing here requires KEZD to precede
        /// VEGE.
        /// </summary>
        public DateTime? KEZD { get; set; }

        public DateTime? VEGE { get; set; }

        public decimal? FI_KEZELO { get; set; }

        public void Configure(EntityTypeBuilder<FE_ELOZO_DATAOK> builder)
        {
            // Identity generation means inserts leave ID_FE_ELOZO unset.
            builder.Property(t => t.ID_FE_ELOZO).UseIdentityColumn();
        }
    }
}
