/*
 * Maps a single-column EF Core entity in which AZONOSITO is both the only property and the primary
 * key. Configure adds no further mapping.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_AZONOSITO : IEntityTypeConfiguration<FE_AZONOSITO>
    {
        [Key]
        public decimal AZONOSITO { get; set; }

        public void Configure(EntityTypeBuilder<FE_AZONOSITO> builder)
        {
        }
    }
}
