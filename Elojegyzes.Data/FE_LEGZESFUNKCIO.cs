/*
 * Maps a row of three text columns keyed by ID_LEGZESFUNKCIO, which Configure makes a database
 * identity column.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_LEGZESFUNKCIO : IEntityTypeConfiguration<FE_LEGZESFUNKCIO>
    {
        [Key]
        public decimal ID_LEGZESFUNKCIO { get; set; }
        public string MEGNEV { get; set; }
        public string KOD { get; set; }
        public string ARCHIV { get; set; }

        public void Configure(EntityTypeBuilder<FE_LEGZESFUNKCIO> builder)
        {
            // Keep the key at 0 when adding a row; the database assigns values starting at 1.
            builder.Property(t => t.ID_LEGZESFUNKCIO).UseIdentityColumn(1);
        }
    }
}
