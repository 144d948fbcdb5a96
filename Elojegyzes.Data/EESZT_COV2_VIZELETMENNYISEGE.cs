/*
 * Maps a lookup row with a decimal key and three optional text columns, and configures the key as
 * a database identity column.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_COV2_VIZELETMENNYISEGE: IEntityTypeConfiguration<EESZT_COV2_VIZELETMENNYISEGE>
    {
        [Key]
        public decimal ID_EESZT_COV2_VIZELETMENNYISEGE { get; set; }
        public string? KOD { get; set; }
        public string? MEGNEVEZES { get; set; }
        public string? AKTIV { get; set; }


        /// <summary>
        /// Leave the key at 0 when adding a row, because the database assigns its value.
        /// </summary>
        public void Configure(EntityTypeBuilder<EESZT_COV2_VIZELETMENNYISEGE> builder)
        {
           builder.Property(t => t.ID_EESZT_COV2_VIZELETMENNYISEGE).UseIdentityColumn();
        }
    }


}
