/*
 * Maps an EF Core entity keyed by the decimal ID, with nullable decimals TOL, IG and EV and
 * nullable ARCHIV and tipus strings. Configure adds no mapping.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_JOGSI_IDO : IEntityTypeConfiguration<FE_JOGSI_IDO>
    {
        [Key]
        public decimal ID { get; set; }

        public decimal? TOL { get; set; }

        public decimal? IG { get; set; }

        public decimal? EV { get; set; }

        public string? ARCHIV { get; set; }

        public string? tipus { get; set; }

        public void Configure(EntityTypeBuilder<FE_JOGSI_IDO> builder)
        {
        }
    }
}
