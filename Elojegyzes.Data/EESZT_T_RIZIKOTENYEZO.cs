/*
 * Maps rows of four strings to an EF Core entity with a decimal key that Configure marks as
 * database-generated.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public partial class EESZT_T_RIZIKOTENYEZO : IEntityTypeConfiguration<EESZT_T_RIZIKOTENYEZO>
    {
        [Key]
        public decimal ID_EESZT_T_RIZIKOTENYEZO { get; set; }
        public string KOD { get; set; }
        public string MEGNEVEZES { get; set; }
        public string KATEGORIA { get; set; }
        public string AKTIV { get; set; }
        public void Configure(EntityTypeBuilder<EESZT_T_RIZIKOTENYEZO> builder)
        {
            // Takes effect only if the model builder applies this class as a configuration.
            builder.Property(t => t.ID_EESZT_T_RIZIKOTENYEZO).UseIdentityColumn();

        }
    }
}
