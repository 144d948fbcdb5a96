/*
 * Maps a small row of three strings to an EF Core entity whose decimal key is an identity column
 * set in Configure.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public partial class EESZT_T_BG_INDOK : IEntityTypeConfiguration<EESZT_T_BG_INDOK>
    {
        /// <summary>
        /// Marked explicitly because its name misses EF Core's key convention.
        /// </summary>
        [Key]
        public decimal ID_EESZT_T_BG_INDOK { get; set; }
        public string KOD { get; set; }
        public string MEGNEVEZES { get; set; }
        public string AKTIV { get; set; }
        public void Configure(EntityTypeBuilder<EESZT_T_BG_INDOK> builder)
        {
            builder.Property(t => t.ID_EESZT_T_BG_INDOK).UseIdentityColumn();

        }
    }
}
