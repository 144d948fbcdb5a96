/*
 * Maps an EF Core entity of three text columns and a decimal key that the class's own Configure
 * makes a database-generated identity column.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_COV2_IZULETIFAJDALOM : IEntityTypeConfiguration<EESZT_COV2_IZULETIFAJDALOM>
    { 
        [Key]
        public Decimal ID_EESZT_COV2_IZULETIFAJDALOM { get; set; }

        public String KOD { get; set; }

        public String MEGNEVEZES { get; set; }

        public String AKTIV { get; set; }

        public void Configure(EntityTypeBuilder<EESZT_COV2_IZULETIFAJDALOM> builder)
        {
            // An added entity with key 0 receives its database-generated value when SaveChanges
            // completes.
            builder.Property(t => t.ID_EESZT_COV2_IZULETIFAJDALOM).UseIdentityColumn();
        }
    }
}
