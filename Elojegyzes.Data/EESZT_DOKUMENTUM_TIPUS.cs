/*
 * Maps a lookup row with a decimal identity key and the optional text columns KOD, NEV and AKTIV.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_DOKUMENTUM_TIPUS: IEntityTypeConfiguration<EESZT_DOKUMENTUM_TIPUS>
    {
        [Key]
        public decimal ID_EESZT_DOKUMENTUM_TIPUS { get; set; }
        public string? KOD { get; set; }
        public string? NEV { get; set; }
        public string? AKTIV { get; set; }


        /// <summary>
        /// Configure only makes the key database-generated; it adds no uniqueness rule on KOD.
        /// </summary>
        public void Configure(EntityTypeBuilder<EESZT_DOKUMENTUM_TIPUS> builder)
        {
           builder.Property(t => t.ID_EESZT_DOKUMENTUM_TIPUS).UseIdentityColumn();
        }
    }


}
