/*
 * Maps an EF Core entity keyed by the decimal ID, with nullable decimals TOL, IG and OSSZEG and a
 * nullable ARCHIV string. The class holds no logic relating TOL, IG and OSSZEG.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_JOGSI_DIJJAK : IEntityTypeConfiguration<FE_JOGSI_DIJJAK>
    {
        [Key]
        public decimal ID { get; set; }

        public decimal? TOL { get; set; }

        public decimal? IG { get; set; }

        public decimal? OSSZEG { get; set; }

        public string? ARCHIV { get; set; }

        public void Configure(EntityTypeBuilder<FE_JOGSI_DIJJAK> builder)
        {
        }
    }
}
