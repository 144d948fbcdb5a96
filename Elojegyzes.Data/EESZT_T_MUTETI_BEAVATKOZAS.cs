/*
 * Maps a three-string row to an EF Core entity; Configure makes its decimal key an identity column
 * the database fills on insert.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;


namespace Elojegyzes.Data.Entities
{
    public partial class EESZT_T_MUTETI_BEAVATKOZAS : IEntityTypeConfiguration<EESZT_T_MUTETI_BEAVATKOZAS>
    {
        [Key]
        public decimal ID_EESZT_T_MUTETI_BEAVATKOZAS { get; set; }
        public string KOD { get; set; }
        public string NEV { get; set; }
        public string AKTIV { get; set; }
        public void Configure(EntityTypeBuilder<EESZT_T_MUTETI_BEAVATKOZAS> builder)
        {
            // After SaveChanges, EF Core writes the generated value back into the key property.
            builder.Property(t => t.ID_EESZT_T_MUTETI_BEAVATKOZAS).UseIdentityColumn();

        }
    }
}
