/*
 * Maps an EF Core entity keyed by ID_FE_ELSOSEGELY, with two required decimal columns plus a
 * nullable decimal, a nullable string and two nullable dates. Configure adds nothing.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_ELSOSEGELY : IEntityTypeConfiguration<FE_ELSOSEGELY>
    {
        [Key]
        public decimal ID_FE_ELSOSEGELY { get; set; }

        public decimal FI_BETEG { get; set; }

        public decimal FI_FE_ELSOSEGELY_SZINT { get; set; }

        public decimal? FI_FE_ELSOSEGELY_OKTATO { get; set; }

        public string? ERVENYES { get; set; }

        public DateTime? VEGEZTE { get; set; }

        /// <summary>
        /// VEGEZTE and lejarat are independent nullable dates, and nothing in this class relates
        /// them.
        /// </summary>
        public DateTime? lejarat { get; set; }

        public void Configure(EntityTypeBuilder<FE_ELSOSEGELY> builder)
        {
        }
    }
}
