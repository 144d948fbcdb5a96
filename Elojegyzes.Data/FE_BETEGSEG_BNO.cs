/*
 * Maps an EF Core entity with a database-generated decimal key and two required decimal columns.
 * It has no navigation properties, so no relationship is declared here.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_BETEGSEG_BNO : IEntityTypeConfiguration<FE_BETEGSEG_BNO>
    {
        [Key]
        public decimal ID_BETEGSEG_BNO { get; set; }

        public decimal FI_BETEGSEG { get; set; }

        public decimal FI_BNO { get; set; }

        public DateTime? DATUM { get; set; }

        public void Configure(EntityTypeBuilder<FE_BETEGSEG_BNO> builder)
        {
            // UseIdentityColumn on this decimal key makes the database fill ID_BETEGSEG_BNO on
            // insert.
            builder.Property(t => t.ID_BETEGSEG_BNO).UseIdentityColumn();
        }
    }
}
