/*
 * Maps an EF Core entity keyed by ID_BEOSZTAS whose other columns all accept NULL. Configure is
 * empty, so the attributes and property types define the mapping.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_BEOSZTAS : IEntityTypeConfiguration<FE_BEOSZTAS>
    {
        [Key]
        public decimal ID_BEOSZTAS { get; set; }

        public decimal? FI_MUNKAKOR { get; set; }

        public decimal? FI_UZEM { get; set; }

        public decimal? FI_MUNKAVALLALO { get; set; }

        /// <summary>
        /// idoszak_e and idoszak_v are separate nullable dates, so a row may leave either one
        /// empty.
        /// </summary>
        public DateTime? idoszak_e { get; set; }

        public DateTime? idoszak_v { get; set; }

        public string? ARCHIV { get; set; }

        public void Configure(EntityTypeBuilder<FE_BEOSZTAS> builder)
        {
        }
    }
}
