/*
 * Maps an EF Core entity of three non-nullable decimals, the first of which is a
 * database-generated identity key set by the class's own Configure.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_BEUTALO_LABOR : IEntityTypeConfiguration<EESZT_BEUTALO_LABOR>
    { 
        [Key]
        public Decimal ID_EESZT_BEUTALO_LABOR { get; set; }

        /// <summary>
        /// Both are required decimals that are stored as 0 when unset, and no relationship is
        /// configured for them here.
        /// </summary>
        public Decimal FI_EESZT_BEUTALO { get; set; }

        public Decimal FI_EESZT_LAB_REQ_CODE { get; set; }

        public void Configure(EntityTypeBuilder<EESZT_BEUTALO_LABOR> builder)
        {
            builder.Property(t => t.ID_EESZT_BEUTALO_LABOR).UseIdentityColumn();
        }
    }
}
