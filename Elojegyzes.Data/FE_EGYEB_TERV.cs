/*
 * Maps an EF Core entity keyed by the decimal ID_EGYEB_TERV in which every other column accepts
 * NULL. A row can therefore be stored with only its key set, and Configure adds nothing.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_EGYEB_TERV : IEntityTypeConfiguration<FE_EGYEB_TERV>
    {
        [Key]
        public decimal ID_EGYEB_TERV { get; set; }

        public decimal? FI_MUNKAVALLALO { get; set; }

        public decimal? FI_KEZELO { get; set; }

        public string? JELLEG { get; set; }

        public string? LEIRAS { get; set; }

        public DateTime? DATUM { get; set; }

        public void Configure(EntityTypeBuilder<FE_EGYEB_TERV> builder)
        {
        }
    }
}
