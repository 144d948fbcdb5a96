/*
 * Maps an EF Core entity whose key is IF_EGYSEG alone. Each IF_EGYSEG value can therefore appear
 * in only one row, paired with a single IF_MUNKAADO.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_EGYSEG_MUNKAADO : IEntityTypeConfiguration<FE_EGYSEG_MUNKAADO>
    {
        [Key]
        public decimal IF_EGYSEG { get; set; }

        public decimal IF_MUNKAADO { get; set; }

        public void Configure(EntityTypeBuilder<FE_EGYSEG_MUNKAADO> builder)
        {
        }
    }
}
