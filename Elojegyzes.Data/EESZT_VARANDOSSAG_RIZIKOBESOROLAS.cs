/*
 * Maps rows of three strings to an EF Core entity whose decimal key the database generates,
 * configured by the class itself through IEntityTypeConfiguration.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public partial class EESZT_VARANDOSSAG_RIZIKOBESOROLAS : IEntityTypeConfiguration<EESZT_VARANDOSSAG_RIZIKOBESOROLAS>
    {
        /// <summary>
        /// Needs the attribute, since the name misses EF Core's key convention.
        /// </summary>
        [Key]
        public decimal ID_EESZT_VARANDOSSAG_RIZIKOBESOROLAS { get; set; }
        public string KOD { get; set; }
        public string MEGNEVEZES { get; set; }
        public string AKTIV { get; set; }
        public void Configure(EntityTypeBuilder<EESZT_VARANDOSSAG_RIZIKOBESOROLAS> builder)
        {
            builder.Property(t => t.ID_EESZT_VARANDOSSAG_RIZIKOBESOROLAS).UseIdentityColumn();

        }
    }
}
