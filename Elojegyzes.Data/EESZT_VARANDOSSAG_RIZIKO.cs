/*
 * Maps a row holding two required decimal references to an EF Core entity with a
 * database-generated decimal key; no navigation properties or foreign keys are declared here.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;


namespace Elojegyzes.Data.Entities
{
    public partial class EESZT_VARANDOSSAG_RIZIKO : IEntityTypeConfiguration<EESZT_VARANDOSSAG_RIZIKO>
    {
        [Key]
        public decimal ID_EESZT_VARANDOSSAG_RIZIKO { get; set; }
        /// <summary>
        /// Both default to 0 when unset.
        /// </summary>
        public decimal FI_EESZT_VARANDOSSAG { get; set; }
        public decimal FI_EESZT_T_RIZIKOTENYEZO { get; set; }
        public void Configure(EntityTypeBuilder<EESZT_VARANDOSSAG_RIZIKO> builder)
        {
            builder.Property(t => t.ID_EESZT_VARANDOSSAG_RIZIKO).UseIdentityColumn();

        }
    }
}
