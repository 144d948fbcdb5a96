/*
 * Maps an EF Core entity with an identity int key Id. FI_BETEG is required, while FI_KEZELO,
 * Archiv and ChangePwd accept NULL.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_CSOPVEZ : IEntityTypeConfiguration<FE_CSOPVEZ>
    {
        [Key]
        public int Id { get; set; }

        public decimal FI_BETEG { get; set; }

        public decimal? FI_KEZELO { get; set; }

        public string? Archiv { get; set; }

        public string? ChangePwd { get; set; }

        public void Configure(EntityTypeBuilder<FE_CSOPVEZ> builder)
        {
            // The database generates Id, so callers add rows without choosing a key.
            builder.Property(t => t.Id).UseIdentityColumn();
        }
    }
}
