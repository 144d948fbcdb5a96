/*
 * Maps a lookup row with a decimal key and three optional text columns, and configures that key as
 * a database identity column.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_COV2_SULYOSSAG: IEntityTypeConfiguration<EESZT_COV2_SULYOSSAG>
    {
        [Key]
        public decimal ID_EESZT_COV2_SULYOSSAG { get; set; }
        public string? KOD { get; set; }
        public string? MEGNEVEZES { get; set; }
        public string? AKTIV { get; set; }


        public void Configure(EntityTypeBuilder<EESZT_COV2_SULYOSSAG> builder)
        {
           // After SaveChanges inserts a row, EF writes the generated value back into
           // ID_EESZT_COV2_SULYOSSAG.
           builder.Property(t => t.ID_EESZT_COV2_SULYOSSAG).UseIdentityColumn();
        }
    }


}
